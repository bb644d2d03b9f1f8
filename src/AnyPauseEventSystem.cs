/*
 * Reports game entities gaining the Pause flag to every registered listener. Filter re-checks the
 * flag because an entity unpaused after collection would otherwise still trigger callbacks.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyPauseEventSystem : ReactiveSystem<GameEntity> {

	readonly IGroup<GameEntity> _listeners;
	readonly List<GameEntity> _entityBuffer;
	readonly List<IAnyPauseListener> _listenerBuffer;

	public AnyPauseEventSystem(Contexts contexts) : base(contexts.game) {
		_listeners = contexts.game.GetGroup(GameMatcher.AnyPauseListener);
		_entityBuffer = new List<GameEntity>();
		_listenerBuffer = new List<IAnyPauseListener>();
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		return context.CreateCollector(GameMatcher.Pause.Added());
	}

	protected override bool Filter(GameEntity entity) {
		return entity.isPause;
	}

	protected override void Execute(List<GameEntity> entities) {
		foreach (var e in entities) {
			// All listeners learn of one paused entity before the next collected entity is
			// handled.
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				// The list is copied so callbacks can edit the stored list mid-loop.
				_listenerBuffer.AddRange(listener.anyPauseListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyPause(e);
				}
			}
		}
	}
}
