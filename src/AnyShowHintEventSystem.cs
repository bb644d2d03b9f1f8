/// <summary>
/// Broadcasts the ShowHint flag being set on any game entity to every listener held by entities in
/// the AnyShowHintListener group. The collector gathers entities that gained the flag. Filter drops
/// any that lost it again before the system ran. Execute then calls each listener once for each
/// remaining entity.
/// </summary>
public sealed class AnyShowHintEventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly Entitas.IGroup<GameEntity> _listeners;
    private readonly System.Collections.Generic.List<GameEntity> _entityBuffer;
    private readonly System.Collections.Generic.List<IAnyShowHintListener> _listenerBuffer;

    public AnyShowHintEventSystem(Contexts contexts) : base(contexts.game)
    {
        // These are the entities that carry listener lists; Execute reads the group's current
        // members on each pass.
        _listeners = contexts.game.GetGroup(GameMatcher.AnyShowHintListener);
        _entityBuffer = new System.Collections.Generic.List<GameEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyShowHintListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.ShowHint));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isShowHint;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            // Every flagged entity visits every listener entity: 2 flagged entities and 3 listener
            // entities with 2 listeners each give 12 calls.
            foreach (GameEntity listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // Listeners are called from a copy, so a callback that edits this list does not
                // disturb the loop.
                _listenerBuffer.AddRange(listenerEntity.anyShowHintListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyShowHint(e);
                }
            }
        }
    }
}
