/*
 * Passes each game entity that gains the LevelFailed flag to all listeners registered through the
 * listener group. Filter drops collected entities whose flag is gone again by execution.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyLevelFailedEventSystem : ReactiveSystem<GameEntity> {

	readonly IGroup<GameEntity> _listeners;
	readonly List<GameEntity> _entityBuffer;
	readonly List<IAnyLevelFailedListener> _listenerBuffer;

	public AnyLevelFailedEventSystem(Contexts contexts) : base(contexts.game) {
		_listeners = contexts.game.GetGroup(GameMatcher.AnyLevelFailedListener);
		_entityBuffer = new List<GameEntity>();
		_listenerBuffer = new List<IAnyLevelFailedListener>();
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		return context.CreateCollector(GameMatcher.LevelFailed.Added());
	}

	protected override bool Filter(GameEntity entity) {
		return entity.isLevelFailed;
	}

	protected override void Execute(List<GameEntity> entities) {
		// Because of the nesting order, every listener hears about one entity before any listener
		// hears about the next.
		foreach (var e in entities) {
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				// The copy shields this pass from listeners added or removed during a callback.
				_listenerBuffer.AddRange(listener.anyLevelFailedListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyLevelFailed(e);
				}
			}
		}
	}
}
