/*
 * Fans out AllScenesPreloaded flag additions on app entities to IAnyAllScenesPreloadedListener
 * callbacks. Each collected entity is passed to every listener of every entity in the listener
 * group, so two flagged entities and three listeners give six calls.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyAllScenesPreloadedEventSystem : ReactiveSystem<AppEntity> {

    readonly IGroup<AppEntity> _listeners;
    readonly List<AppEntity> _entityBuffer;
    readonly List<IAnyAllScenesPreloadedListener> _listenerBuffer;

    public AnyAllScenesPreloadedEventSystem(Contexts contexts) : base(contexts.app) {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyAllScenesPreloadedListener);
        _entityBuffer = new List<AppEntity>();
        _listenerBuffer = new List<IAnyAllScenesPreloadedListener>();
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.AllScenesPreloaded.Added());
    }

    protected override bool Filter(AppEntity entity) {
        return entity.areAllScenesPreloaded;
    }

    protected override void Execute(List<AppEntity> entities) {
        foreach (var entity in entities) {
            // GetEntities fills the reused buffer with a snapshot of the group, so listener
            // entities created or destroyed by a callback do not change this pass.
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyAllScenesPreloadedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyAllScenesPreloaded(entity);
                }
            }
        }
    }
}
