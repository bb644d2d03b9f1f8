/// <summary>
/// Sends each addition of an UndoCount component on a game entity to all listeners on entities of
/// the AnyUndoCountListener group, passing the entity and the component's Value. Filter rechecks
/// hasUndoCount, because the component may have been removed after collection. Without that check,
/// reading undoCount here would fail.
/// </summary>
public sealed class AnyUndoCountEventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly Entitas.IGroup<GameEntity> _listeners;
    private readonly System.Collections.Generic.List<GameEntity> _entityBuffer;
    private readonly System.Collections.Generic.List<IAnyUndoCountListener> _listenerBuffer;

    public AnyUndoCountEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listeners = contexts.game.GetGroup(GameMatcher.AnyUndoCountListener);
        _entityBuffer = new System.Collections.Generic.List<GameEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyUndoCountListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.UndoCount));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasUndoCount;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            // The component is taken once per entity, so all listeners receive the Value held by
            // that same component object.
            var component = e.undoCount;
            // For each counted entity, every listener entity is visited: 2 triggering entities and
            // 4 listener entities give 8 inner passes.
            foreach (GameEntity listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // Copying keeps the iteration stable if a callback edits the listener list.
                _listenerBuffer.AddRange(listenerEntity.anyUndoCountListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyUndoCount(e, component.Value);
                }
            }
        }
    }
}
