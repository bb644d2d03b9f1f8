/*
 * Reacts to the AllServicesInitialized flag being added to an app entity and passes that entity to
 * every IAnyAllServicesInitializedListener found on the app context's listener entities. Nothing
 * is called when the listener group is empty, and Filter rechecks the flag before dispatch.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyAllServicesInitializedEventSystem : ReactiveSystem<AppEntity> {

    readonly IGroup<AppEntity> _listeners;
    readonly List<AppEntity> _entityBuffer;
    readonly List<IAnyAllServicesInitializedListener> _listenerBuffer;

    public AnyAllServicesInitializedEventSystem(Contexts contexts) : base(contexts.app) {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyAllServicesInitializedListener);
        _entityBuffer = new List<AppEntity>();
        _listenerBuffer = new List<IAnyAllServicesInitializedListener>();
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.AllServicesInitialized.Added());
    }

    protected override bool Filter(AppEntity entity) {
        return entity.areAllServicesInitialized;
    }

    protected override void Execute(List<AppEntity> entities) {
        foreach (var entity in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // The listener list is first copied into the shared buffer, because List<T>
                // enumeration throws if a callback adds or removes a listener while the list is
                // being iterated.
                _listenerBuffer.AddRange(listenerEntity.anyAllServicesInitializedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyAllServicesInitialized(entity);
                }
            }
        }
    }
}
