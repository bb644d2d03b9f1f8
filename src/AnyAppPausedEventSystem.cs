/*
 * Tells IAnyAppPausedListener instances when the AppPaused flag is added to an app entity. Each
 * collected entity is sent to all listeners on all listener entities, and both buffers are reused
 * on every run instead of allocating new lists.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyAppPausedEventSystem : ReactiveSystem<AppEntity> {

    readonly IGroup<AppEntity> _listeners;
    readonly List<AppEntity> _entityBuffer;
    readonly List<IAnyAppPausedListener> _listenerBuffer;

    public AnyAppPausedEventSystem(Contexts contexts) : base(contexts.app) {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyAppPausedListener);
        _entityBuffer = new List<AppEntity>();
        _listenerBuffer = new List<IAnyAppPausedListener>();
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.AppPaused.Added());
    }

    protected override bool Filter(AppEntity entity) {
        // Guards against a pause flag that was removed again before the system executed, so no
        // stale addition is reported.
        return entity.isAppPaused;
    }

    protected override void Execute(List<AppEntity> entities) {
        foreach (var entity in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyAppPausedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyAppPaused(entity);
                }
            }
        }
    }
}
