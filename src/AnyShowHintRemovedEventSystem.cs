/// <summary>
/// Broadcasts the ShowHint flag being removed from any game entity to every listener held by
/// entities in the AnyShowHintRemovedListener group. The collector reacts to removal. Filter keeps
/// only entities still without the flag, so one that regained it before execution is not reported.
/// </summary>
public sealed class AnyShowHintRemovedEventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly Entitas.IGroup<GameEntity> _listeners;
    private readonly System.Collections.Generic.List<GameEntity> _entityBuffer;
    private readonly System.Collections.Generic.List<IAnyShowHintRemovedListener> _listenerBuffer;

    public AnyShowHintRemovedEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listeners = contexts.game.GetGroup(GameMatcher.AnyShowHintRemovedListener);
        _entityBuffer = new System.Collections.Generic.List<GameEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyShowHintRemovedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Removed(GameMatcher.ShowHint));
    }

    protected override bool Filter(GameEntity entity)
    {
        return !entity.isShowHint;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            // GetEntities refills the same reusable list on each call instead of allocating a new
            // one.
            foreach (GameEntity listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                // The reused buffer is copied from this entity's own list, so a callback that adds
                // or removes listeners there cannot break the iteration.
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyShowHintRemovedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyShowHintRemoved(e);
                }
            }
        }
    }
}
