/// <summary>
/// First-run consent popup: it shows localized text containing the product name and stores OptIn
/// when the button is pressed. It closes itself when the proceed decision appears. The listener
/// sits on its own app entity, which is created on Link and destroyed together with the view.
/// </summary>
public class GdprPopup : UnityView, IAnyContinueWithGdprConsentListener {
    public UiButton OptInButton;
    public UiLabel Text;

    private AppEntity _appListener;

    private void Awake() {
        OptInButton.AddClickListener(OptIn);
    }

    public override void Link(Contexts contexts, GameEntity entity) {
        base.Link(contexts, entity);
        Text.Text = contexts.app.localization.value.GdprText(UnityEngine.Application.productName);
        _appListener = Contexts.sharedInstance.app.CreateEntity();
        _appListener.AddAnyContinueWithGdprConsentListener(this);
    }

    private static void OptIn(UiButton button) {
        Contexts.sharedInstance.app.ReplaceGdpr(GdprConsent.OptIn);
    }

    private static void OptOut(UiButton button) {
        Contexts.sharedInstance.app.ReplaceGdpr(GdprConsent.OptOut);
    }

    public void OnAnyContinueWithGdprConsent(AppEntity entity, bool value) {
        _linkedEntity.isDestroyed = true;
    }

    public override void OnDestroyed(GameEntity entity) {
        base.OnDestroyed(entity);
        _appListener.Destroy();
    }
}
