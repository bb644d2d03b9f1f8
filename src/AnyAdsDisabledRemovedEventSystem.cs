/*
 * Notifies every IAnyAdsDisabledRemovedListener on any app listener entity when the AdsDisabled
 * flag is removed from an app entity. The collector reacts to the removal, Filter keeps only
 * entities still without the flag, and Execute calls each listener once per collected entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyAdsDisabledRemovedEventSystem : ReactiveSystem<AppEntity> {

    readonly IGroup<AppEntity> _listeners;
    readonly List<AppEntity> _entityBuffer;
    readonly List<IAnyAdsDisabledRemovedListener> _listenerBuffer;

    public AnyAdsDisabledRemovedEventSystem(Contexts contexts) : base(contexts.app) {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyAdsDisabledRemovedListener);
        _entityBuffer = new List<AppEntity>();
        _listenerBuffer = new List<IAnyAdsDisabledRemovedListener>();
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.AdsDisabled.Removed());
    }

    protected override bool Filter(AppEntity entity) {
        // An entity whose flag was set again before this run is skipped, so listeners only hear of
        // removals that still hold.
        return !entity.areAdsDisabled;
    }

    protected override void Execute(List<AppEntity> entities) {
        foreach (var entity in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyAdsDisabledRemovedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyAdsDisabledRemoved(entity);
                }
            }
        }
    }
}
