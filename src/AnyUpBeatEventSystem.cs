/// <summary>
/// Broadcasts the UpBeat flag being set on any audio entity to every listener held by entities in
/// the AnyUpBeatListener group. Filter drops entities whose flag was cleared before execution. Each
/// remaining entity is passed to every listener of every listener entity.
/// </summary>
public sealed class AnyUpBeatEventSystem : Entitas.ReactiveSystem<AudioEntity> {
    private readonly Entitas.IGroup<AudioEntity> _listeners;
    private readonly System.Collections.Generic.List<AudioEntity> _entityBuffer;
    private readonly System.Collections.Generic.List<IAnyUpBeatListener> _listenerBuffer;

    public AnyUpBeatEventSystem(Contexts contexts) : base(contexts.audio)
    {
        _listeners = contexts.audio.GetGroup(AudioMatcher.AnyUpBeatListener);
        _entityBuffer = new System.Collections.Generic.List<AudioEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyUpBeatListener>();
    }

    protected override Entitas.ICollector<AudioEntity> GetTrigger(Entitas.IContext<AudioEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(AudioMatcher.UpBeat));
    }

    protected override bool Filter(AudioEntity entity)
    {
        return entity.isUpBeat;
    }

    protected override void Execute(System.Collections.Generic.List<AudioEntity> entities)
    {
        foreach (AudioEntity e in entities) {
            // The group's members are refilled into a reusable buffer for each flagged entity. For
            // example, 2 flagged entities and 2 listener entities with 1 listener each give 4
            // calls.
            foreach (AudioEntity listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // A callback can change this list, so the buffer copy is what is iterated.
                _listenerBuffer.AddRange(listenerEntity.anyUpBeatListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyUpBeat(e);
                }
            }
        }
    }
}
