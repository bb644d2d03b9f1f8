/*
 * Notifies listeners when the CurrentLevel component leaves a game entity. The collector records
 * each removal, Filter keeps only entities still without the component when the system runs, and
 * Execute calls every listener stored on each entity of the listener group, once per collected
 * entity.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyCurrentLevelRemovedEventSystem : ReactiveSystem<GameEntity> {

	readonly IGroup<GameEntity> _listeners;
	readonly List<GameEntity> _entityBuffer;
	readonly List<IAnyCurrentLevelRemovedListener> _listenerBuffer;

	public AnyCurrentLevelRemovedEventSystem(Contexts contexts) : base(contexts.game) {
		_listeners = contexts.game.GetGroup(GameMatcher.AnyCurrentLevelRemovedListener);
		_entityBuffer = new List<GameEntity>();
		_listenerBuffer = new List<IAnyCurrentLevelRemovedListener>();
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		return context.CreateCollector(GameMatcher.CurrentLevel.Removed());
	}

	protected override bool Filter(GameEntity entity) {
		return !entity.hasCurrentLevel;
	}

	protected override void Execute(List<GameEntity> entities) {
		foreach (var e in entities) {
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				// Copying into the buffer lets a callback change the stored listener list without
				// disturbing this loop.
				_listenerBuffer.AddRange(listener.anyCurrentLevelRemovedListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyCurrentLevelRemoved(e);
				}
			}
		}
	}
}
