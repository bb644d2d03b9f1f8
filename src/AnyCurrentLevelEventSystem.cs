/*
 * Sends the CurrentLevel component of game entities to every IAnyCurrentLevelListener on game
 * listener entities when the component is added, passing the entity and its Value. With two
 * collected entities and one listener, that listener gets two calls, one with each entity's Value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyCurrentLevelEventSystem : ReactiveSystem<GameEntity> {

    readonly IGroup<GameEntity> _listeners;
    readonly List<GameEntity> _entityBuffer;
    readonly List<IAnyCurrentLevelListener> _listenerBuffer;

    public AnyCurrentLevelEventSystem(Contexts contexts) : base(contexts.game) {
        _listeners = contexts.game.GetGroup(GameMatcher.AnyCurrentLevelListener);
        _entityBuffer = new List<GameEntity>();
        _listenerBuffer = new List<IAnyCurrentLevelListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.CurrentLevel.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // Skips entities that no longer carry the component by execution time.
        return entity.hasCurrentLevel;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var entity in entities) {
            // Read once per entity before any listener is notified.
            var component = entity.currentLevel;
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyCurrentLevelListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyCurrentLevel(entity, component.Value);
                }
            }
        }
    }
}
