/*
 * Notifies listeners when the LevelFailed flag is cleared from a game entity. The collector fires
 * on removal, so Filter requires the flag to still be absent; an entity flagged again before
 * execution is skipped and produces no callback.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyLevelFailedRemovedEventSystem : ReactiveSystem<GameEntity> {

	readonly IGroup<GameEntity> _listeners;
	readonly List<GameEntity> _entityBuffer;
	readonly List<IAnyLevelFailedRemovedListener> _listenerBuffer;

	public AnyLevelFailedRemovedEventSystem(Contexts contexts) : base(contexts.game) {
		_listeners = contexts.game.GetGroup(GameMatcher.AnyLevelFailedRemovedListener);
		_entityBuffer = new List<GameEntity>();
		_listenerBuffer = new List<IAnyLevelFailedRemovedListener>();
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		return context.CreateCollector(GameMatcher.LevelFailed.Removed());
	}

	protected override bool Filter(GameEntity entity) {
		return !entity.isLevelFailed;
	}

	protected override void Execute(List<GameEntity> entities) {
		foreach (var e in entities) {
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				// This buffered copy of the stored listeners lets callbacks change that list while
				// this loop runs.
				_listenerBuffer.AddRange(listener.anyLevelFailedRemovedListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyLevelFailedRemoved(e);
				}
			}
		}
	}
}
