/*
 * Broadcasts the AdsDisabled flag being added to an app entity to every IAnyAdsDisabledListener
 * held on any listener entity in the app context. The collector gathers newly flagged entities,
 * Filter drops any whose flag was cleared before the run, and Execute fans out the calls.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyAdsDisabledEventSystem : ReactiveSystem<AppEntity> {

    readonly IGroup<AppEntity> _listeners;
    readonly List<AppEntity> _entityBuffer;
    readonly List<IAnyAdsDisabledListener> _listenerBuffer;

    public AnyAdsDisabledEventSystem(Contexts contexts) : base(contexts.app) {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyAdsDisabledListener);
        _entityBuffer = new List<AppEntity>();
        _listenerBuffer = new List<IAnyAdsDisabledListener>();
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.AdsDisabled.Added());
    }

    protected override bool Filter(AppEntity entity) {
        // Re-checks the flag, because it may have been removed after the collector caught the
        // addition.
        return entity.areAdsDisabled;
    }

    protected override void Execute(List<AppEntity> entities) {
        foreach (var entity in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                // Copying the list lets a listener unsubscribe during its callback without
                // breaking the loop below.
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyAdsDisabledListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyAdsDisabled(entity);
                }
            }
        }
    }
}
