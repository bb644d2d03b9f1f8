/// <summary>
/// Broadcasts the VibrationEnabled flag being set on any app entity to every listener held by
/// entities in the AnyVibrationEnabledListener group. The collector gathers entities that gained
/// the flag. Filter skips any that lost it again before the system ran. Each remaining entity goes
/// to every listener in turn.
/// </summary>
public sealed class AnyVibrationEnabledEventSystem : Entitas.ReactiveSystem<AppEntity> {
    private readonly Entitas.IGroup<AppEntity> _listeners;
    private readonly System.Collections.Generic.List<AppEntity> _entityBuffer;
    private readonly System.Collections.Generic.List<IAnyVibrationEnabledListener> _listenerBuffer;

    public AnyVibrationEnabledEventSystem(Contexts contexts) : base(contexts.app)
    {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyVibrationEnabledListener);
        _entityBuffer = new System.Collections.Generic.List<AppEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyVibrationEnabledListener>();
    }

    protected override Entitas.ICollector<AppEntity> GetTrigger(Entitas.IContext<AppEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(AppMatcher.VibrationEnabled));
    }

    protected override bool Filter(AppEntity entity)
    {
        return entity.isVibrationEnabled;
    }

    protected override void Execute(System.Collections.Generic.List<AppEntity> entities)
    {
        foreach (AppEntity e in entities) {
            // The group is read again for each flagged entity, so listener entities added by an
            // earlier callback in this pass are included.
            foreach (AppEntity listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // Copying first means a listener that unsubscribes during its callback does not
                // break iteration.
                _listenerBuffer.AddRange(listenerEntity.anyVibrationEnabledListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyVibrationEnabled(e);
                }
            }
        }
    }
}
