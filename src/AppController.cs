/*
 * Sets up the app layer: configs, themes, localization and services on the shared contexts, the app
 * canvas entity, then the app systems with the view barrier (GameController adds GameSystems there),
 * the event systems, the after-events barrier and the cleanup systems.
 */
using System.Threading;
using Entitas;

/// <summary>
/// Owns the app's system list, which AppControllerBehaviour builds on Awake and drives through
/// Initialize, Execute and TearDown.
/// </summary>
public class AppController
{
    readonly Contexts _contexts;
    /// <summary>
    /// Root feature holding the app systems in their run order.
    /// </summary>
    readonly Systems  _systems;

    public AppController(Contexts contexts, AppControllerBehaviour configs, IView appCanvas)
    {
        _contexts = contexts;

        // Each config asset goes onto the config context as a unique component.
        contexts.config.SetAppConfig(configs.App);
        contexts.config.SetAudioConfig(configs.Audio);
        contexts.config.SetGameConfig(configs.Game);
        contexts.config.SetLevelConfig(configs.Level);
        contexts.config.SetSceneConfig(configs.Scene);
        contexts.config.SetServiceConfig(configs.Service);
        contexts.config.SetViewConfig(configs.View);
        // Each theme becomes its own app entity keyed by the theme's Id.
        foreach (var theme in configs.Themes)
        {
            contexts.app.CreateEntity().AddTheme(theme.Id, theme);
        }

        contexts.audio.SetAudioSource(configs.AudioSource);
        contexts.app.SetLocalization(new Localization());
        // The GDPR flag starts set.
        contexts.app.isUserAffectedByGdpr = true;

        // The service singletons are set before any system exists; AdService, for one, reaches
        // TrackingService through its Instance.
        TimeService.Instance = new TimeService(new UnityTimeProvider());
        RandomService.App = new RandomService(System.Environment.TickCount);
        // The view stream is seeded one above the app stream, so the two streams start from
        // different seeds.
        RandomService.View = new RandomService(System.Environment.TickCount + 1);
        TrackingService.Instance = new TrackingService(contexts,
            new DebugTracker(), new FirebaseTracker(), new FacebookTracker(),
            new TenjinTracker(configs.Service.TenjinApiKey), new UnityTracker());
        TapticFeedbackService.Instance = new TapticFeedbackService(new TapticDevice());
        AdService.Instance = new AdService(contexts, new DebugAdProvider(contexts));
        SavegameService.Instance = new SavegameService(contexts);

        // The app canvas is a game-context entity flagged as app canvas that carries the canvas
        // view.
        var appCanvasEntity = contexts.game.CreateEntity();
        appCanvasEntity.isAppCanvas = true;
        appCanvasEntity.AddView(appCanvas);

        var viewBarrier = new Feature("View Barrier");
        var afterEventsBarrier = new Feature("After Events Barrier");
        // Stored on the app context so code outside this class can add systems at these two points
        // of the list.
        contexts.app.SetAppSystemsViewBarrier(viewBarrier);
        contexts.app.SetAppSystemsAfterEventsBarrier(afterEventsBarrier);

        // Systems run in the order added: app logic and scenes, whatever sits in the view barrier,
        // the event, audio and haptic systems, the after-events barrier, then each context's
        // cleanup; QueueOnMainThreadSystem gets the thread running this constructor.
        _systems = new Feature("App Systems")
            .Add(new QueueOnMainThreadSystem(contexts, Thread.CurrentThread))
            .Add(new ThemeUserDataSystem(contexts))
            .Add(new VibrationUserDataSystem(contexts))
            .Add(new AppRatingUserDataSystem(contexts))
            .Add(new SafeAreaSystem(contexts))
            .Add(new GdprFeature(contexts))
            .Add(new InitFirebaseSystem(contexts))
            .Add(new InitFacebookSystem(contexts))
            .Add(new TrackingSystem(contexts))
            .Add(new SessionFeature(contexts))
            .Add(new AdsFeature(contexts))
            .Add(new SceneFeature(contexts))
            .Add(new AsyncLoadingSystem(contexts))
            .Add(new AllServicesInitializedSystem(contexts))
            .Add(new AppInitializedSystem(contexts))
            .Add(new InitializeGameControllerSystem(contexts))
            .Add(new BeatCounterSystem(contexts))
            .Add(new PatternCounterSystem(contexts))
            .Add(new ModalSystems(contexts))
            .Add(new AddViewFromResourcesSystem(contexts))
            .Add(viewBarrier)
            .Add(new AppEventSystems(contexts))
            .Add(new GameEventSystems(contexts))
            .Add(new InputEventSystems(contexts))
            .Add(new AudioEventSystems(contexts))
            .Add(new ConfigEventSystems(contexts))
            .Add(new AudioSystems(contexts))
            .Add(new TapticFeedbackSystem(contexts))
            .Add(afterEventsBarrier)
            .Add(new AppCleanupSystems(contexts))
            .Add(new GameCleanupSystems(contexts))
            .Add(new InputCleanupSystems(contexts))
            .Add(new AudioCleanupSystems(contexts));
    }

    public void Initialize()
    {
        _systems.Initialize();
    }

    public void Execute()
    {
        // Cleanup follows Execute in every call, so the cleanup systems see the whole frame's
        // work.
        _systems.Execute();
        _systems.Cleanup();
    }

    public void TearDown()
    {
        _systems.TearDown();
    }
}
