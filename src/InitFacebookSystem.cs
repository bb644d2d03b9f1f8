/*
 * Starts the Facebook SDK only once a consent decision exists and that decision allows it.
 * Initialize marks this system as pending with an entity. Every Execute path destroys that entity,
 * so its removal means the decision was handled either way.
 */
using System.Collections.Generic;
using Entitas;
using GameKit;

public sealed class InitFacebookSystem : ReactiveSystem<AppEntity>, IInitializeSystem {
    private readonly Contexts _contexts;

    public InitFacebookSystem(Contexts contexts) : base(contexts.app) {
        _contexts = contexts;
    }

    protected override ICollector<AppEntity> GetTrigger(IContext<AppEntity> context) {
        return context.CreateCollector(AppMatcher.ContinueWithGdprConsent);
    }

    protected override bool Filter(AppEntity entity) {
        return entity.hasContinueWithGdprConsent;
    }

    public void Initialize() {
        _contexts.app.CreateEntity().AddPendingInitialization(this);
    }

    protected override void Execute(List<AppEntity> entities) {
        var pending = _contexts.app.GetEntityWithPendingInitialization(this);
        if (_contexts.app.continueWithGdprConsent.Value) {
            if (!Facebook.Unity.FB.IsInitialized) {
                Facebook.Unity.FB.Init(() => {
                    // The SDK callback goes through the main-thread dispatcher before it touches
                    // entities.
                    _contexts.app.mainThreadDispatcher.Value.Queue(() => {
                        pending?.Destroy();
                    });
                });
            }
            else {
                pending?.Destroy();
            }
        }
        else {
            // Consent is refused, so the SDK is never initialized, but the pending marker is still
            // removed.
            pending?.Destroy();
        }
    }
}
