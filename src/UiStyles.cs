/// <summary>
/// Style keys for UI backgrounds, icons, in-game buttons, sprites and themable images, one enum for
/// each.
/// </summary>
public enum UiBackgroundStyle
{
    Background,
    Popup,
    Gdpr
}

public enum UiIconStyle
{
    InGame,
    SplashScreen
}

public enum UiInGameButtonStyle
{
    InGameButton
}

public enum UiSpriteStyle
{
    PlayButton,
    Title
}

public enum UiThemableImageStyle
{
    PopUp,
    HintOverlay
}
