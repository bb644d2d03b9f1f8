/*
 * Settings popup for data sharing: a switch shows whether sharing is on, Save applies a change,
 * and Delete opens a mail draft asking for deletion that includes the advertising identifier.
 * Turning sharing on stores OptIn straight away. Turning it off goes through the confirmation
 * modal first.
 */
using System;
using UnityEngine;

public class GdprOptOutPopup : UnityView {
    public UiSwitch ShareDataSwitch;
    public UiButton DeleteButton;
    public UiButton SaveButton;
    public UiButton CancelButton;

    private bool _initialShareDataState = false;

    private void Awake() {
        DeleteButton.AddClickListener((button) => {
            Application.RequestAdvertisingIdentifierAsync(CreateEmail);
        });
        
        SaveButton.AddClickListener((button) => {
            // If the switch is unchanged, the popup just closes and no restart screen appears.
            if (ShareDataSwitch.IsToggled == _initialShareDataState) {
                _linkedEntity.isDestroyed = true;
                return;
            }

            var contexts = Contexts.sharedInstance;

            if (ShareDataSwitch.IsToggled) {
                contexts.app.ReplaceGdpr(GdprConsent.OptIn);
                contexts.game.CreateModalGameCanvasView("GdprRestartGame");
                return;
            }
            
            // OptOut is not stored here; the confirmation screen stores it.
            contexts.game.CreateModalGameCanvasView("GdprOptOutConfirmationScreen");
        });
        
        CancelButton.AddClickListener((button) => {
            _linkedEntity.isDestroyed = true;
        });
    }

    public override void Link(Contexts contexts, GameEntity entity) {
        base.Link(contexts, entity);
        // Pending and OptIn both count as sharing switched on.
        _initialShareDataState = contexts.app.gdpr.Value != GdprConsent.OptOut;
        ShareDataSwitch.SetIsToggled(_initialShareDataState, false);
    }

    private void CreateEmail(string advertisingId, bool trackingEnabled, string errorMsg) {
        // Subject and body are URI-escaped so that spaces and newlines survive inside the mailto
        // link.
        var subject = Uri.EscapeUriString("Delete Data Request");
        var body = Uri.EscapeUriString($"Hello Gardedor Team,\n\n please delete all my data.\n\nIDFA: {advertisingId}\n\nGame: {Application.productName}");
        Application.OpenURL($"mailto:optout@privacy.example?subject={subject}&body={body}");
    }
}
