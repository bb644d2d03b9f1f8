/*
 * Forwards each app entity that gains the AsyncLoading flag to every IAnyAsyncLoadingListener
 * registered on listener entities of the app context, making one call per listener per collected
 * entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyAsyncLoadingEventSystem : ReactiveSystem<AppEntity> {

    readonly IGroup<AppEntity> _listeners;
    readonly List<AppEntity> _entityBuffer;
    readonly List<IAnyAsyncLoadingListener> _listenerBuffer;

    public AnyAsyncLoadingEventSystem(Contexts contexts) : base(contexts.app) {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyAsyncLoadingListener);
        _entityBuffer = new List<AppEntity>();
        _listenerBuffer = new List<IAnyAsyncLoadingListener>();
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.AsyncLoading.Added());
    }

    protected override bool Filter(AppEntity entity) {
        // Confirms the flag is still present at execution time.
        return entity.isAsyncLoading;
    }

    protected override void Execute(List<AppEntity> entities) {
        foreach (var entity in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyAsyncLoadingListener.value);
                // A listener that appears on two listener entities is called once for each, since
                // nothing removes duplicates.
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyAsyncLoading(entity);
                }
            }
        }
    }
}
