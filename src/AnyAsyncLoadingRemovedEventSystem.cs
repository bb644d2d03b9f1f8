/*
 * Reports removal of the AsyncLoading flag from app entities to every
 * IAnyAsyncLoadingRemovedListener. The collector tracks removals, Filter keeps entities that still
 * lack the flag, and Execute iterates a snapshot of the listener group and a copy of each listener
 * list.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyAsyncLoadingRemovedEventSystem : ReactiveSystem<AppEntity> {

    readonly IGroup<AppEntity> _listeners;
    readonly List<AppEntity> _entityBuffer;
    readonly List<IAnyAsyncLoadingRemovedListener> _listenerBuffer;

    public AnyAsyncLoadingRemovedEventSystem(Contexts contexts) : base(contexts.app) {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyAsyncLoadingRemovedListener);
        _entityBuffer = new List<AppEntity>();
        _listenerBuffer = new List<IAnyAsyncLoadingRemovedListener>();
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.AsyncLoading.Removed());
    }

    protected override bool Filter(AppEntity entity) {
        return !entity.isAsyncLoading;
    }

    protected override void Execute(List<AppEntity> entities) {
        foreach (var entity in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // With no listener entities the inner loops do nothing, and the collected entities
                // pass through without any call.
                _listenerBuffer.AddRange(listenerEntity.anyAsyncLoadingRemovedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyAsyncLoadingRemoved(entity);
                }
            }
        }
    }
}
