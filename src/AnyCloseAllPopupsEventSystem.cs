/*
 * Runs on the game context. Each game entity that gains the CloseAllPopups flag is handed to every
 * IAnyCloseAllPopupsListener on game listener entities, one call per listener per entity, once
 * Filter confirms the flag is still set.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyCloseAllPopupsEventSystem : ReactiveSystem<GameEntity> {

    readonly IGroup<GameEntity> _listeners;
    readonly List<GameEntity> _entityBuffer;
    readonly List<IAnyCloseAllPopupsListener> _listenerBuffer;

    public AnyCloseAllPopupsEventSystem(Contexts contexts) : base(contexts.game) {
        _listeners = contexts.game.GetGroup(GameMatcher.AnyCloseAllPopupsListener);
        _entityBuffer = new List<GameEntity>();
        _listenerBuffer = new List<IAnyCloseAllPopupsListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.CloseAllPopups.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isCloseAllPopups;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var entity in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                // Clearing before AddRange keeps only the current listener entity's list in the
                // shared buffer.
                _listenerBuffer.Clear();
                // Copying means a listener that removes itself in its callback does not invalidate
                // the loop below.
                _listenerBuffer.AddRange(listenerEntity.anyCloseAllPopupsListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyCloseAllPopups(entity);
                }
            }
        }
    }
}
