/// <summary>
/// Notifies the listeners stored on a game entity itself when its SelectedShape flag is removed.
/// Filter keeps only entities that still lack the flag and have a SelectedShapeRemovedListener
/// component. A flag that was cleared and then set again before execution therefore sends no
/// notice, and entities without listeners are ignored.
/// </summary>
public sealed class SelectedShapeRemovedEventSystem : Entitas.ReactiveSystem<GameEntity> {
    private readonly System.Collections.Generic.List<ISelectedShapeRemovedListener> _listenerBuffer;

    public SelectedShapeRemovedEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new System.Collections.Generic.List<ISelectedShapeRemovedListener>();
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
    {
        return Entitas.CollectorContextExtension.CreateCollector(context, Entitas.TriggerOnEventMatcherExtension.Removed(GameMatcher.SelectedShape));
    }

    protected override bool Filter(GameEntity entity)
    {
        return !entity.isSelectedShape && entity.hasSelectedShapeRemovedListener;
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        foreach (GameEntity e in entities) {
            _listenerBuffer.Clear();
            // Iterating the reused buffer, not the list itself, keeps the loop valid if a callback
            // edits the list.
            _listenerBuffer.AddRange(e.selectedShapeRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSelectedShapeRemoved(e);
            }
        }
    }
}
