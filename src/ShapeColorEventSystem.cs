/// <summary>
/// Passes a game entity's ShapeColor Value to the listeners stored on that same entity whenever the
/// ShapeColor component is added. Filter requires both ShapeColor and a ShapeColorListener, so
/// entities that lost either before execution are skipped and Execute reads both without checks.
/// </summary>
public sealed class ShapeColorEventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly System.Collections.Generic.List<IShapeColorListener> _listenerBuffer;

    public ShapeColorEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new System.Collections.Generic.List<IShapeColorListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.ShapeColor));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasShapeColor && entity.hasShapeColorListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            // This is read once per entity, so every listener receives the Value from the same
            // component object.
            var component = e.shapeColor;
            _listenerBuffer.Clear();
            // The copy means a listener that adds or removes listeners during its callback cannot
            // disturb this loop.
            _listenerBuffer.AddRange(e.shapeColorListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnShapeColor(e, component.Value);
            }
        }
    }
}
