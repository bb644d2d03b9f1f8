/*
 * Modal shown after a consent change. It has no controls of its own and only ties the base modal
 * Show, Hide and Suspend to the UiScreen transitions, reporting completion once they finish.
 */
using System;

public class GdprRestartGameView : ModalUnityView {
    public override void Show(Action<ModalUnityView> onComplete) {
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
