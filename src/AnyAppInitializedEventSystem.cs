/*
 * Dispatches the AppInitialized flag on app entities to IAnyAppInitializedListener callbacks. A
 * collector watching for the flag's addition feeds Execute, which calls each listener of each
 * listener entity with the flagged entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyAppInitializedEventSystem : ReactiveSystem<AppEntity> {

    readonly IGroup<AppEntity> _listeners;
    readonly List<AppEntity> _entityBuffer;
    readonly List<IAnyAppInitializedListener> _listenerBuffer;

    public AnyAppInitializedEventSystem(Contexts contexts) : base(contexts.app) {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyAppInitializedListener);
        _entityBuffer = new List<AppEntity>();
        _listenerBuffer = new List<IAnyAppInitializedListener>();
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.AppInitialized.Added());
    }

    protected override bool Filter(AppEntity entity) {
        // Entities that lost the flag between collection and this run are dropped here.
        return entity.isAppInitialized;
    }

    protected override void Execute(List<AppEntity> entities) {
        foreach (var entity in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                // Cleared for every listener entity so the previous entity's listeners are not
                // called again.
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyAppInitializedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyAppInitialized(entity);
                }
            }
        }
    }
}
