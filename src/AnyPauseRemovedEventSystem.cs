/*
 * Notifies listeners when the Pause flag is removed from a game entity. Entities collected on
 * removal pass Filter only if they are still unpaused, then each is reported to every listener
 * held by entities in the listener group.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyPauseRemovedEventSystem : ReactiveSystem<GameEntity> {

	readonly IGroup<GameEntity> _listeners;
	readonly List<GameEntity> _entityBuffer;
	readonly List<IAnyPauseRemovedListener> _listenerBuffer;

	public AnyPauseRemovedEventSystem(Contexts contexts) : base(contexts.game) {
		_listeners = contexts.game.GetGroup(GameMatcher.AnyPauseRemovedListener);
		_entityBuffer = new List<GameEntity>();
		_listenerBuffer = new List<IAnyPauseRemovedListener>();
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		return context.CreateCollector(GameMatcher.Pause.Removed());
	}

	protected override bool Filter(GameEntity entity) {
		return !entity.isPause;
	}

	protected override void Execute(List<GameEntity> entities) {
		foreach (var e in entities) {
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				// Iterating a copy means a listener that removes itself during the callback does
				// not break this loop.
				_listenerBuffer.AddRange(listener.anyPauseRemovedListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyPauseRemoved(e);
				}
			}
		}
	}
}
