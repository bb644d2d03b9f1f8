/// <summary>
/// Calls the listeners stored on an input entity itself when its DestroyedInput flag is set. Filter
/// passes only entities that still carry the flag and also have a DestroyedInputListener component.
/// Because of that, Execute can read destroyedInputListener without a check, and each entity only
/// notifies its own listeners.
/// </summary>
public sealed class DestroyedInputEventSystem : Entitas.ReactiveSystem<InputEntity> {
    private readonly System.Collections.Generic.List<IDestroyedInputListener> _listenerBuffer;

    public DestroyedInputEventSystem(Contexts contexts) : base(contexts.input)
    {
        _listenerBuffer = new System.Collections.Generic.List<IDestroyedInputListener>();
    }

    protected override Entitas.ICollector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(InputMatcher.DestroyedInput));
    }

    protected override bool Filter(InputEntity entity)
    {
        return entity.isDestroyedInput && entity.hasDestroyedInputListener;
    }

    protected override void Execute(System.Collections.Generic.List<InputEntity> entities)
    {
        foreach (InputEntity e in entities) {
            _listenerBuffer.Clear();
            // Iterating a copy keeps the loop valid if a callback adds or removes listeners on
            // this entity.
            _listenerBuffer.AddRange(e.destroyedInputListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDestroyedInput(e);
            }
        }
    }
}
