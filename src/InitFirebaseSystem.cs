/*
 * Once a consent decision exists, checks Firebase dependencies asynchronously. It then sets crash
 * collection from that decision and hooks push messaging into the app context. Token updates
 * replace a unique component, and each message becomes its own entity. As with the Facebook init
 * system, Initialize creates a pending-initialization entity, which is destroyed when the check
 * finishes, whether it succeeds or not.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DesperateDevs.Logging;
using Entitas;
using Firebase;
using Firebase.Crashlytics;
using Firebase.Messaging;
using GameKit;

public sealed class InitFirebaseSystem : ReactiveSystem<AppEntity>, IInitializeSystem {
    readonly Logger _logger = fabl.GetLogger(typeof(InitFirebaseSystem).FullName);

    readonly Contexts _contexts;
    FirebaseApp _app;

    public InitFirebaseSystem(Contexts contexts) : base(contexts.app) {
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
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => _contexts.app.mainThreadDispatcher.Value.Queue(() => {
            // A faulted or cancelled check counts as unavailable, so the pending marker still goes.
            var dependencyStatus = task.Status == TaskStatus.RanToCompletion ? task.Result : DependencyStatus.UnavailableOther;
            if (dependencyStatus == DependencyStatus.Available) {
                _logger.Debug("Firebase initialized");

                _app = FirebaseApp.DefaultInstance;
                // Crash reports are collected only when consent allows, yet Firebase and messaging
                // are still set up on opt-out.
                Crashlytics.IsCrashlyticsCollectionEnabled = _contexts.app.continueWithGdprConsent.Value;

                FirebaseMessaging.TokenReceived += OnTokenReceived;
                FirebaseMessaging.MessageReceived += OnMessageReceived;
                FirebaseMessaging.TokenRegistrationOnInitEnabled = true;
            }
            else {
                _logger.Error("Could not resolve all Firebase dependencies: " + dependencyStatus);
                _app = null;
            }

            // Runs after both branches, so a failed dependency check never leaves the pending
            // marker behind.
            _contexts.app.GetEntityWithPendingInitialization(this)?.Destroy();
        }), TaskContinuationOptions.ExecuteSynchronously);
    }

    void OnTokenReceived(object sender, TokenReceivedEventArgs args) {
        _contexts.app.ReplaceFirebaseMessagingToken(args.Token);
    }

    void OnMessageReceived(object sender, MessageReceivedEventArgs args) {
        // A separate entity per message lets several arrive in the same frame without overwriting
        // each other.
        _contexts.app.CreateEntity().AddFirebaseMessagingMessage(args.Message);
    }
}
