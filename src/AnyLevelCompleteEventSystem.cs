/*
 * Reports game entities that gain the LevelComplete flag to every registered listener. Filter
 * re-checks the flag because the collector keeps an entity even if the flag was removed after
 * being added.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyLevelCompleteEventSystem : ReactiveSystem<GameEntity> {

	readonly IGroup<GameEntity> _listeners;
	readonly List<GameEntity> _entityBuffer;
	readonly List<IAnyLevelCompleteListener> _listenerBuffer;

	public AnyLevelCompleteEventSystem(Contexts contexts) : base(contexts.game) {
		_listeners = contexts.game.GetGroup(GameMatcher.AnyLevelCompleteListener);
		_entityBuffer = new List<GameEntity>();
		_listenerBuffer = new List<IAnyLevelCompleteListener>();
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		return context.CreateCollector(GameMatcher.LevelComplete.Added());
	}

	protected override bool Filter(GameEntity entity) {
		return entity.isLevelComplete;
	}

	protected override void Execute(List<GameEntity> entities) {
		foreach (var e in entities) {
			// Each listener entity may carry several listeners, and all of them are called for
			// each collected entity.
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				// Working on a copy keeps this loop intact if a callback edits the listener list.
				_listenerBuffer.AddRange(listener.anyLevelCompleteListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyLevelComplete(e);
				}
			}
		}
	}
}
