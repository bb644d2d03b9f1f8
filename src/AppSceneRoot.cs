/*
 * Startup scene root. It shows the splash screen, and the GDPR popup when consent still needs user
 * input, then deactivates its game object once the app-initialized flag is added.
 */
using Entitas;

public class AppSceneRoot : SceneRootBehaviour, IAnyAppInitializedListener
{
    private Contexts _contexts;
    
    protected override void Awake()
    {
        base.Awake();

        _contexts = Contexts.sharedInstance;
        // The listener sits on its own new app entity, and the generated Any event calls it
        // whenever the flag is added.
        _contexts.app.CreateEntity().AddAnyAppInitializedListener(this);
    }

    private void Start()
    {
        _contexts.game.CreateAppCanvasView("SplashScreen");
        
        if (_contexts.app.isUserAffectedByGdpr && _contexts.app.gdpr.Value == GdprConsent.RequiresUserInput)
        {
            _contexts.game.CreateAppCanvasView("GdprPopup");            
        }
    }

    public void OnAnyAppInitialized(AppEntity entity)
    {
        gameObject.SetActive(false);
    }
}
