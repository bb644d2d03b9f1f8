/// <summary>
/// Calls the destroyed listeners stored on an app entity itself when its Destroyed flag is set, so
/// no listener group is needed. Filter requires both the flag and an AppDestroyedListener
/// component. As a result, Execute reads appDestroyedListener only where it exists and skips
/// entities whose flag was cleared again.
/// </summary>
public sealed class AppDestroyedEventSystem : Entitas.ReactiveSystem<AppEntity> {
    private readonly System.Collections.Generic.List<IAppDestroyedListener> _listenerBuffer;

    public AppDestroyedEventSystem(Contexts contexts) : base(contexts.app)
    {
        _listenerBuffer = new System.Collections.Generic.List<IAppDestroyedListener>();
    }

    protected override Entitas.ICollector<AppEntity> GetTrigger(Entitas.IContext<AppEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(AppMatcher.Destroyed));
    }

    protected override bool Filter(AppEntity entity)
    {
        return entity.isDestroyed && entity.hasAppDestroyedListener;
    }

    protected override void Execute(System.Collections.Generic.List<AppEntity> entities)
    {
        foreach (AppEntity e in entities) {
            _listenerBuffer.Clear();
            // Listeners are copied first, because a destroy callback may change the entity's own
            // listener list while the loop runs.
            _listenerBuffer.AddRange(e.appDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDestroyed(e);
            }
        }
    }
}
