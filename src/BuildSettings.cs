/*
 * The build list (0 app scene, 1 game scene, 2 level generator scene) and the prefabs, composed in
 * code from the project's components. The host applies them before it loads a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Compose;

public static partial class BuildSettings
{
    /// <summary>
    /// Registers the scenes and the prefabs; the host calls this before it loads a scene.
    /// </summary>
    public static void Apply()
    {
        // Clearing first makes a second Apply replace the list instead of appending to it.
        SceneManager.BuildScenes.Clear();
        // The order of these adds fixes build indices 0, 1 and 2, the numbers the host's scene
        // argument selects.
        SceneManager.BuildScenes.Add(("App", AppScene));
        SceneManager.BuildScenes.Add(("Game", GameScene));
        SceneManager.BuildScenes.Add(("LevelGenerator", () => LevelGeneratorScene()));

        // Each prefab is registered by name together with the factory that composes it.
        Resources.RegisterPrefab("SplashScreen", SplashScreen);
        Resources.RegisterPrefab("GdprPopup", GdprPopup);
        Resources.RegisterPrefab("MainMenu", MainMenu);
        Resources.RegisterPrefab("AsyncLoading", AsyncLoading);
        Resources.RegisterPrefab("GdprRestartGame", GdprRestartGame);
        // The other parts of this class supply these groups.
        RegisterLevelPrefabs();
        RegisterMenuPrefabs();
        RegisterAdPrefabs();
    }

    /// <summary>
    /// Calls to a partial void method compile to nothing when no part implements it.
    /// </summary>
    static partial void RegisterLevelPrefabs();
    static partial void RegisterMenuPrefabs();
    static partial void RegisterAdPrefabs();
    static partial void LevelGeneratorScene();

    /// <summary>
    /// Each canvas made here gets a SafeAreaCanvas with a 1080x1920 reference and Top and Bottom
    /// LayoutElement spacers, whose heights the host's screen command prints.
    /// </summary>
    static Canvas Canvas(string name, Transform parent = null)
    {
        var canvas = Add<Canvas>(Node(name, parent));
        Add<SafeAreaCanvas>(canvas.gameObject, ("ReferenceResolution", new Vector2(1080, 1920)),
            ("Top", Add<LayoutElement>(Node("Top", canvas.transform))), ("Bottom", Add<LayoutElement>(Node("Bottom", canvas.transform))));
        return canvas;
    }

    static void AppScene()
    {
        var camera = Add<Camera>(new GameObject("Main Camera"));
        // The MainCamera tag and an orthographic size of 8 are set here; the screen command prints
        // that size.
        camera.tag = "MainCamera";
        camera.orthographicSize = 8;
        Add<MainCameraView>(camera.gameObject);
        Add<SafeAreaCamera>(camera.gameObject);

        var appCanvas = Add<UnityView>(Canvas("AppCanvas").gameObject);
        // Fields are filled by name from config assets loaded from Resources, and only the Default
        // theme is passed.
        Add<AppControllerBehaviour>(new GameObject("AppController"),
            ("App", Resources.Load<ScriptableAppConfig>("Configs/AppConfig")),
            ("Audio", Resources.Load<ScriptableAudioConfig>("Configs/AudioConfig")),
            ("Game", Resources.Load<ScriptableGameConfig>("Configs/GameConfig")),
            ("Level", Resources.Load<ScriptableLevelConfig>("Configs/LevelConfig")),
            ("Scene", Resources.Load<ScriptableSceneConfig>("Configs/SceneConfig")),
            ("Service", Resources.Load<ScriptableServiceConfig>("Configs/ServiceConfig")),
            ("View", Resources.Load<ScriptableViewConfig>("Configs/ViewConfig")),
            ("Themes", new[] { Resources.Load<ScriptableThemeConfig>("Themes/Default") }),
            ("AppCanvas", appCanvas),
            ("AudioSource", Add<AudioSource>(new GameObject("Audio"))));
        Add<AppSceneRoot>(new GameObject("AppSceneRoot"));
    }

    static void GameScene()
    {
        // Everything in this scene sits under GameSceneRoot, which starts hidden, so object paths
        // read "GameSceneRoot/GameCanvas/Hud/...".
        var root = Add<GameSceneRoot>(Node("GameSceneRoot"), ("StartsHidden", true));
        var gameCanvas = Add<UnityView>(Canvas("GameCanvas", root.transform).gameObject);
        var hud = Node("Hud", gameCanvas.transform).transform;
        var levelText = Label("CurrentLevel", hud);
        Add<CurrentLevelView>(levelText.gameObject, ("_levelText", levelText));
        var pauseButton = ImageButton("PauseButton", hud);
        Add<PauseButton>(pauseButton.gameObject, ("_button", pauseButton));
        Add<LevelCompleteView>(Node("LevelComplete", hud));
        Add<LevelCompleteParticles>(Node("LevelCompleteParticles", hud),
            ("_particleSystems", new[] { Add<ParticleSystem>(Node("Confetti", hud)) }));
        Add<UiBanner>(Node("Banner", hud));
        // The ads part adds the undo button to the HUD.
        HudPrefabs(hud);
        // GameControllerBehaviour gets the game canvas view.
        Add<GameControllerBehaviour>(new GameObject("GameController"), ("_gameCanvas", gameCanvas));
    }

    static partial void HudPrefabs(Transform hud);

    static GameObject SplashScreen()
    {
        var view = Add<SplashScreenView>(Node("SplashScreen"));
        view.Logo = Image("Logo", view.transform);
        // The title shows the product name.
        Label("Title", view.transform, Application.productName);
        return view.gameObject;
    }

    static GameObject GdprPopup()
    {
        var view = Screen<GdprPopup>("GdprPopup");
        view.Text = Label("Text", view.transform);
        // The GDPR text also works as a link: UiLabelLink gets a click handler on the same object.
        Add<UiLabelLink>(view.Text.gameObject, ("OnPointerClickHandler", Add<OnPointerClickHandler>(view.Text.gameObject)), ("UiLabel", view.Text));
        view.OptInButton = Button("OptInButton", view.transform, "OK");
        return view.gameObject;
    }

    static GameObject MainMenu()
    {
        var view = Add<MainMenuView>(Node("MainMenu"));
        var title = Image("Title", view.transform);
        Add<UiSprite>(title.gameObject, ("Image", title), ("Style", UiSpriteStyle.Title));
        view.PlayButton = Button("PlayButton", view.transform, "Play");
        view.LevelsButton = Button("LevelsButton", view.transform, "Levels");
        var settingsButton = Button("SettingsButton", view.transform, "Settings");
        Add<OpenSettingsButton>(settingsButton.gameObject, ("_button", settingsButton));
        return view.gameObject;
    }

    static GameObject AsyncLoading()
    {
        // A bare UnityView with only a "Loading" label.
        var view = Add<UnityView>(Node("AsyncLoading"));
        Label("Text", view.transform, "Loading");
        return view.gameObject;
    }

    static GameObject GdprRestartGame()
    {
        var view = Screen<GdprRestartGameView>("GdprRestartGame");
        Label("Text", view.transform, "Please restart the game to apply your privacy settings.");
        return view.gameObject;
    }
}
