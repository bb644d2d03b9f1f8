/// <summary>
/// Sends each addition of a StartLevel component in the input context to all listeners on entities
/// of the AnyStartLevelListener group. Each call passes the entity plus the component's Value and
/// IsRestart. Filter rechecks hasStartLevel, because the component may be gone between collection
/// and execution.
/// </summary>
public sealed class AnyStartLevelEventSystem : Entitas.ReactiveSystem<InputEntity> {
    private readonly Entitas.IGroup<InputEntity> _listeners;
    private readonly System.Collections.Generic.List<InputEntity> _entityBuffer;
    private readonly System.Collections.Generic.List<IAnyStartLevelListener> _listenerBuffer;

    public AnyStartLevelEventSystem(Contexts contexts) : base(contexts.input)
    {
        _listeners = contexts.input.GetGroup(InputMatcher.AnyStartLevelListener);
        _entityBuffer = new System.Collections.Generic.List<InputEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyStartLevelListener>();
    }

    protected override Entitas.ICollector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(InputMatcher.StartLevel));
    }

    protected override bool Filter(InputEntity entity)
    {
        return entity.hasStartLevel;
    }

    protected override void Execute(System.Collections.Generic.List<InputEntity> entities)
    {
        foreach (InputEntity e in entities) {
            // This is read once per triggering entity, so every listener of that entity gets
            // fields from the same component object.
            var component = e.startLevel;
            foreach (InputEntity listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                // The buffer is cleared for each listener entity, so its listeners come only from
                // that entity's list and not from earlier ones.
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyStartLevelListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyStartLevel(e, component.Value, component.IsRestart);
                }
            }
        }
    }
}
