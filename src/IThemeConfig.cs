/*
 * Declares, for Entitas code generation, the unique theme config: the colours and sprites of the
 * camera, the splash screen and every themed UI kit part. Themes are swapped by replacing it.
 */
using Entitas.CodeGeneration.Attributes;
using GameKit;
using UnityEngine;

[Config]
[Unique]
[ComponentName("ThemeConfig")]
[Event(EventTarget.Any)]
[ScriptableConfig]
public interface IThemeConfig
{
    [ConfigHeader("Theme")]
    string Id { get; }
    Color CameraBackgroundColor { get; }

    [ConfigHeader("Splash Screen")]
    Color SplashScreenLogoColor { get; }
    UiIconStyleContent SplashScreenIcon { get; }

    [ConfigHeader("Main Menu")]
    UiSpriteStyleContent MainMenuPlayButton { get; }
    UiSpriteStyleContent MainMenuTitle { get; }

    [ConfigHeader("Buttons")]
    UiButtonStyleContent Button { get; }
    UiImageButtonStyleContent ImageButton { get; }
    UiInGameButtonStyleContent InGameButton { get; }
    UiIconStyleContent InGameIcon { get; }

    [ConfigHeader("Images")]
    UiThemableImageStyleContent PopUpBackgroundColor { get; }
    UiThemableImageStyleContent HintOverlayColor { get; }

    [ConfigHeader("Switch")]
    Sprite SwitchOuterSprite { get; }
    Sprite SwitchInnerSprite { get; }
    Sprite SwitchKnobSprite { get; }
    Color SwitchOuterColor { get; }
    Color SwitchInnerOnColor { get; }
    Color SwitchInnerOffColor { get; }
    Color SwitchKnobColor { get; }
    Color SwitchOuterDisabledColor { get; }
    Color SwitchInnerDisabledOnColor { get; }
    Color SwitchInnerDisabledOffColor { get; }
    Color SwitchKnobDisabledColor { get; }

    [ConfigHeader("Scrollbar")]
    Sprite ScrollbarSprite { get; }
    Color ScrollbarColor { get; }
}
