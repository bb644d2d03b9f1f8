// The settings screen opened by OpenSettingsButton: sound and vibration switches, privacy and close.
public class SettingsScreenView : PopupView
{
    public UiSwitch SoundSwitch;
    public UiSwitch VibrationSwitch;
    public UiButton PrivacyButton;
    public UiButton CloseButton;

    void Awake()
    {
        // Sound is on when audio is not muted, so the toggle is negated here and in Link.
        SoundSwitch.AddToggleListener(s => _contexts.audio.isMuted = !s.IsToggled);
        VibrationSwitch.AddToggleListener(s => _contexts.app.isVibrationEnabled = s.IsToggled);
        // Opens the opt-out popup by name without closing this screen.
        PrivacyButton.AddClickListener(_ => _contexts.game.CreateGameCanvasView("GdprOptOutPopup"));
        CloseButton.AddClickListener(_ => Close());
    }

    public override void Link(Contexts contexts, GameEntity entity)
    {
        base.Link(contexts, entity);
        // Each Link sets the switches from stored state before Open, so a reopened screen shows
        // current values.
        SoundSwitch.SetIsToggled(!contexts.audio.isMuted, false);
        VibrationSwitch.SetIsToggled(contexts.app.isVibrationEnabled, false);
        Open();
    }
}
