/*
 * Counterpart to the pause notification: collects app entities whose AppPaused flag was removed
 * and reports each one to every IAnyAppPausedRemovedListener on the app context's listener
 * entities.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyAppPausedRemovedEventSystem : ReactiveSystem<AppEntity> {

    readonly IGroup<AppEntity> _listeners;
    readonly List<AppEntity> _entityBuffer;
    readonly List<IAnyAppPausedRemovedListener> _listenerBuffer;

    public AnyAppPausedRemovedEventSystem(Contexts contexts) : base(contexts.app) {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyAppPausedRemovedListener);
        _entityBuffer = new List<AppEntity>();
        _listenerBuffer = new List<IAnyAppPausedRemovedListener>();
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        // Removed() makes the collector fire when the flag goes away rather than when it is set.
        return context.CreateCollector(AppMatcher.AppPaused.Removed());
    }

    protected override bool Filter(AppEntity entity) {
        // If the entity was flagged again before this run it is skipped, so no stale removal is
        // reported.
        return !entity.isAppPaused;
    }

    protected override void Execute(List<AppEntity> entities) {
        foreach (var entity in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyAppPausedRemovedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyAppPausedRemoved(entity);
                }
            }
        }
    }
}
