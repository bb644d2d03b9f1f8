/*
 * Sends the LevelSteps value of game entities to every registered listener whenever that component
 * is added. Filter rejects entities that lost the component before execution, so the component
 * read below is only made on entities that have it.
 */
using Entitas;
using System.Collections.Generic;

public sealed class AnyLevelStepsEventSystem : ReactiveSystem<GameEntity> {

	readonly IGroup<GameEntity> _listeners;
	readonly List<GameEntity> _entityBuffer;
	readonly List<IAnyLevelStepsListener> _listenerBuffer;

	public AnyLevelStepsEventSystem(Contexts contexts) : base(contexts.game) {
		_listeners = contexts.game.GetGroup(GameMatcher.AnyLevelStepsListener);
		_entityBuffer = new List<GameEntity>();
		_listenerBuffer = new List<IAnyLevelStepsListener>();
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		return context.CreateCollector(GameMatcher.LevelSteps.Added());
	}

	protected override bool Filter(GameEntity entity) {
		return entity.hasLevelSteps;
	}

	protected override void Execute(List<GameEntity> entities) {
		foreach (var e in entities) {
			// The component is read once per entity, so every listener gets the same Value for
			// that entity.
			var component = e.levelSteps;
			foreach (var listener in _listeners.GetEntities(_entityBuffer)) {
				_listenerBuffer.Clear();
				_listenerBuffer.AddRange(listener.anyLevelStepsListener.value);
				foreach (var listenerInstance in _listenerBuffer) {
					listenerInstance.OnAnyLevelSteps(e, component.Value);
				}
			}
		}
	}
}
