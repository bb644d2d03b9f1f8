/// <summary>
/// Broadcasts the VibrationEnabled flag being removed from any app entity to every listener held by
/// entities in the AnyVibrationEnabledRemovedListener group. The collector reacts to removal.
/// Filter keeps only entities still without the flag, so a flag that was cleared and then set again
/// before execution sends no notice.
/// </summary>
public sealed class AnyVibrationEnabledRemovedEventSystem : Entitas.ReactiveSystem<AppEntity> {
    private readonly Entitas.IGroup<AppEntity> _listeners;
    private readonly System.Collections.Generic.List<AppEntity> _entityBuffer;
    private readonly System.Collections.Generic.List<IAnyVibrationEnabledRemovedListener> _listenerBuffer;

    public AnyVibrationEnabledRemovedEventSystem(Contexts contexts) : base(contexts.app)
    {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyVibrationEnabledRemovedListener);
        _entityBuffer = new System.Collections.Generic.List<AppEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyVibrationEnabledRemovedListener>();
    }

    protected override Entitas.ICollector<AppEntity> GetTrigger(Entitas.IContext<AppEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Removed(AppMatcher.VibrationEnabled));
    }

    protected override bool Filter(AppEntity entity)
    {
        return !entity.isVibrationEnabled;
    }

    protected override void Execute(System.Collections.Generic.List<AppEntity> entities)
    {
        foreach (AppEntity e in entities) {
            // Each triggering entity is offered to all listener entities: 1 cleared entity and 3
            // listener entities with 2 listeners each give 6 calls.
            foreach (AppEntity listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // The buffer is cleared and refilled per listener entity, so each call list comes
                // only from that entity's own listeners.
                _listenerBuffer.AddRange(listenerEntity.anyVibrationEnabledRemovedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyVibrationEnabledRemoved(e);
                }
            }
        }
    }
}
