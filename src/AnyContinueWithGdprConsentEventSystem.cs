/*
 * Forwards the ContinueWithGdprConsent component of app entities to
 * IAnyContinueWithGdprConsentListener callbacks when it is added, passing both the entity and the
 * component's Value. This component carries data, so Filter tests for its presence rather than
 * reading a flag.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyContinueWithGdprConsentEventSystem : ReactiveSystem<AppEntity> {

    readonly IGroup<AppEntity> _listeners;
    readonly List<AppEntity> _entityBuffer;
    readonly List<IAnyContinueWithGdprConsentListener> _listenerBuffer;

    public AnyContinueWithGdprConsentEventSystem(Contexts contexts) : base(contexts.app) {
        _listeners = contexts.app.GetGroup(AppMatcher.AnyContinueWithGdprConsentListener);
        _entityBuffer = new List<AppEntity>();
        _listenerBuffer = new List<IAnyContinueWithGdprConsentListener>();
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.ContinueWithGdprConsent.Added());
    }

    protected override bool Filter(AppEntity entity) {
        // Entities whose component was removed before this run are skipped, so Value is not read
        // from a missing component.
        return entity.hasContinueWithGdprConsent;
    }

    protected override void Execute(List<AppEntity> entities) {
        foreach (var entity in entities) {
            // Fetched once per entity, outside the listener loops; each listener then receives its
            // Value together with the entity.
            var component = entity.continueWithGdprConsent;
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyContinueWithGdprConsentListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyContinueWithGdprConsent(entity, component.Value);
                }
            }
        }
    }
}
