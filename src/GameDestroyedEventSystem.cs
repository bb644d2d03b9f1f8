/// <summary>
/// Calls the listeners stored on a game entity itself when its Destroyed flag is set. Entities
/// without a GameDestroyedListener component are filtered out. So are entities whose flag was
/// cleared again before the system ran, so Execute reads gameDestroyedListener only where it is
/// present.
/// </summary>
public sealed class GameDestroyedEventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly System.Collections.Generic.List<IGameDestroyedListener> _listenerBuffer;

    public GameDestroyedEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new System.Collections.Generic.List<IGameDestroyedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Added(GameMatcher.Destroyed));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isDestroyed && entity.hasGameDestroyedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            _listenerBuffer.Clear();
            // The copy keeps the loop stable if a listener edits this entity's list during its
            // callback.
            _listenerBuffer.AddRange(e.gameDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDestroyed(e);
            }
        }
    }
}
