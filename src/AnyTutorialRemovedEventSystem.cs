/// <summary>
/// Broadcasts the Tutorial flag being removed from any game entity to every listener held by
/// entities in the AnyTutorialRemovedListener group. The collector reacts to removal. Filter keeps
/// only entities that still lack the flag, so a flag that was removed and then set again before
/// execution sends no notice.
/// </summary>
public sealed class AnyTutorialRemovedEventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly Entitas.IGroup<GameEntity> _listeners;
    private readonly System.Collections.Generic.List<GameEntity> _entityBuffer;
    private readonly System.Collections.Generic.List<IAnyTutorialRemovedListener> _listenerBuffer;

    public AnyTutorialRemovedEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listeners = contexts.game.GetGroup(GameMatcher.AnyTutorialRemovedListener);
        _entityBuffer = new System.Collections.Generic.List<GameEntity>();
        _listenerBuffer = new System.Collections.Generic.List<IAnyTutorialRemovedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Removed(GameMatcher.Tutorial));
    }

    protected override bool Filter(GameEntity entity)
    {
        return !entity.isTutorial;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            // Each removed-flag entity is offered to all listener entities, and each of them calls
            // its whole list.
            foreach (GameEntity listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // The copy lets a listener add or remove listeners on this entity during its
                // callback without breaking the loop.
                _listenerBuffer.AddRange(listenerEntity.anyTutorialRemovedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyTutorialRemoved(e);
                }
            }
        }
    }
}
