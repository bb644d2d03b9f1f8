/// <summary>
/// Broadcasts the Tutorial flag being set on any game entity to every listener held by entities in
/// the AnyTutorialListener group. Filter drops entities whose flag was cleared again before the
/// system ran. Each remaining entity is then passed to every listener in turn.
/// </summary>
public sealed class AnyTutorialEventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly Entitas.IGroup<GameEntity> _listeners;
    private readonly System.Collections.Generic.List<GameEntity> _entityBuffer;
    private readonly System.Collections.Generic.List<IAnyTutorialListener> _listenerBuffer;

    public AnyTutorialEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listeners = contexts.game.GetGroup(GameMatcher.AnyTutorialListener);
        _entityBuffer = new System.Collections.Generic.List<GameEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyTutorialListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.Tutorial));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isTutorial;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            // The group's members are fetched into a reused buffer for each flagged entity. For
            // example, 3 flagged entities and 2 listener entities give 6 inner passes.
            foreach (GameEntity listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // Listeners are called from a copy, so changes to the list during a callback take
                // effect only on later passes.
                _listenerBuffer.AddRange(listenerEntity.anyTutorialListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyTutorial(e);
                }
            }
        }
    }
}
