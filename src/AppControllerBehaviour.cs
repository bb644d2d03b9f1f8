/*
 * App scene entry: holds the config assets and the app canvas, sets up the shared contexts and the
 * app systems before any other behaviour starts, then runs them every frame.
 */
using UnityEngine;

public class AppControllerBehaviour : MonoBehaviour
{
    public ScriptableAppConfig App;
    public ScriptableAudioConfig Audio;
    public ScriptableGameConfig Game;
    public ScriptableLevelConfig Level;
    public ScriptableSceneConfig Scene;
    public ScriptableServiceConfig Service;
    public ScriptableViewConfig View;
    public ScriptableThemeConfig[] Themes;
    public UnityView AppCanvas;
    public AudioSource AudioSource;

    AppController _appController;

    void Awake()
    {
        _appController = new AppController(Contexts.sharedInstance, this, AppCanvas);
        _appController.Initialize();
    }

    void Update()
    {
        _appController.Execute();
    }

    void OnApplicationPause(bool paused)
    {
        Contexts.sharedInstance.app.isAppPaused = paused;
    }

    void OnDestroy()
    {
        _appController.TearDown();
    }
}
