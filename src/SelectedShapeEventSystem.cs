/// <summary>
/// Notifies the listeners stored on a game entity itself when its SelectedShape flag is set. Filter
/// requires the flag and a SelectedShapeListener component, so an entity that lost either before
/// execution is skipped. Execute can therefore read selectedShapeListener without a check.
/// </summary>
public sealed class SelectedShapeEventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly System.Collections.Generic.List<ISelectedShapeListener> _listenerBuffer;

    public SelectedShapeEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new System.Collections.Generic.List<ISelectedShapeListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.SelectedShape));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isSelectedShape && entity.hasSelectedShapeListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            _listenerBuffer.Clear();
            // Listeners are copied first, because a callback may add or remove listeners on this
            // same entity.
            _listenerBuffer.AddRange(e.selectedShapeListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSelectedShape(e);
            }
        }
    }
}
