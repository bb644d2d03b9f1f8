/*
 * Modal that asks the user to confirm withdrawal of data sharing. Confirming stores OptOut and
 * opens the restart-game modal, while going back only destroys the linked entity. Show, Hide and
 * Suspend wrap the base modal behaviour around the UiScreen transition.
 */
using System;

public class GdprOptOutConfirmationScreenView : ModalUnityView {
    public UiButton GoBackButton;
    public UiButton ConfirmButton;

    private void Awake() {
        GoBackButton.AddClickListener(Close);
        ConfirmButton.AddClickListener(Confirm);
    }

    private void Confirm(UiButton button) {
        var contexts = Contexts.sharedInstance;
        contexts.app.ReplaceGdpr(GdprConsent.OptOut);
        contexts.game.CreateModalGameCanvasView("GdprRestartGame");
    }

    private void Close(UiButton button) {
        _linkedEntity.isDestroyed = true;
    }

    public override void Show(Action<ModalUnityView> onComplete) {
        // The base show runs without a callback; the caller is told only after the screen
        // transition ends.
        base.Show(null);
        GetComponent<UiScreen>().Show((screen) => {
            onComplete?.Invoke(this);
        });
    }

    public override void Hide(Action<ModalUnityView> onComplete) {
        GetComponent<UiScreen>().Hide((screen) => {
            base.Hide(onComplete);
        });
    }

    public override void Suspend(Action<ModalUnityView> onComplete) {
        GetComponent<UiScreen>().Suspend((screen) => {
            base.Suspend(onComplete);
        });
    }
}
