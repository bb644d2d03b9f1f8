/// <summary>
/// Gives the listeners stored on a game entity its Position3 Value each time a Position3 component
/// is added to that entity. Filter keeps entities that still have both Position3 and a
/// Position3Listener. Execute can then read both without checks, and each entity notifies only its
/// own listeners.
/// </summary>
public sealed class Position3EventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly System.Collections.Generic.List<IPosition3Listener> _listenerBuffer;

    public Position3EventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new System.Collections.Generic.List<IPosition3Listener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.Position3));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasPosition3 && entity.hasPosition3Listener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            // This is fetched once per entity, so all of its listeners get the Value from one
            // component object.
            var component = e.position3;
            _listenerBuffer.Clear();
            // The buffer copy keeps iteration valid if a listener changes the list during its
            // callback.
            _listenerBuffer.AddRange(e.position3Listener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPosition3(e, component.Value);
            }
        }
    }
}
