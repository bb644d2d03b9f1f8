/// <summary>
/// Passes a game entity's LevelShape Tiles to the listeners stored on that same entity whenever the
/// LevelShape component is added. Filter requires both the component and a LevelShapeListener, so
/// Execute can read both without checks. Entities that lost either one before execution are
/// skipped.
/// </summary>
public sealed class LevelShapeEventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly System.Collections.Generic.List<ILevelShapeListener> _listenerBuffer;

    public LevelShapeEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new System.Collections.Generic.List<ILevelShapeListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.LevelShape));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasLevelShape && entity.hasLevelShapeListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            // This is read once so every listener of the entity receives Tiles from the same
            // component object.
            var component = e.levelShape;
            _listenerBuffer.Clear();
            // The copy lets a callback change the listener list without breaking this loop.
            _listenerBuffer.AddRange(e.levelShapeListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnLevelShape(e, component.Tiles);
            }
        }
    }
}
