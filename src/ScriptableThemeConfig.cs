using UnityEngine;
using GameKit;

[CreateAssetMenu(menuName = "GameKit/Configs/Theme Config")]
public class ScriptableThemeConfig : ScriptableObject, IThemeConfig {
    [SerializeField, Header("Theme")]
    string _id;

    [SerializeField]
    Color _cameraBackgroundColor;

    [SerializeField, Header("Splash Screen")]
    Color _splashScreenLogoColor;

    [SerializeField]
    UiIconStyleContent _splashScreenIcon;

    [SerializeField, Header("Main Menu")]
    UiSpriteStyleContent _mainMenuPlayButton;

    [SerializeField]
    UiSpriteStyleContent _mainMenuTitle;

    [SerializeField, Header("Buttons")]
    UiButtonStyleContent _button;

    [SerializeField]
    UiImageButtonStyleContent _imageButton;

    [SerializeField]
    UiInGameButtonStyleContent _inGameButton;

    [SerializeField]
    UiIconStyleContent _inGameIcon;

    [SerializeField, Header("Images")]
    UiThemableImageStyleContent _popUpBackgroundColor;

    [SerializeField]
    UiThemableImageStyleContent _hintOverlayColor;

    [SerializeField, Header("Switch")]
    Sprite _switchOuterSprite;

    [SerializeField]
    Sprite _switchInnerSprite;

    [SerializeField]
    Sprite _switchKnobSprite;

    [SerializeField]
    Color _switchOuterColor;

    [SerializeField]
    Color _switchInnerOnColor;

    [SerializeField]
    Color _switchInnerOffColor;

    [SerializeField]
    Color _switchKnobColor;

    [SerializeField]
    Color _switchOuterDisabledColor;

    [SerializeField]
    Color _switchInnerDisabledOnColor;

    [SerializeField]
    Color _switchInnerDisabledOffColor;

    [SerializeField]
    Color _switchKnobDisabledColor;

    [SerializeField, Header("Scrollbar")]
    Sprite _scrollbarSprite;

    [SerializeField]
    Color _scrollbarColor;

    public string Id { get { return _id; } }

    public Color CameraBackgroundColor { get { return _cameraBackgroundColor; } }

    public Color SplashScreenLogoColor { get { return _splashScreenLogoColor; } }

    public UiIconStyleContent SplashScreenIcon { get { return _splashScreenIcon; } }

    public UiSpriteStyleContent MainMenuPlayButton { get { return _mainMenuPlayButton; } }

    public UiSpriteStyleContent MainMenuTitle { get { return _mainMenuTitle; } }

    public UiButtonStyleContent Button { get { return _button; } }

    public UiImageButtonStyleContent ImageButton { get { return _imageButton; } }

    public UiInGameButtonStyleContent InGameButton { get { return _inGameButton; } }

    public UiIconStyleContent InGameIcon { get { return _inGameIcon; } }

    public UiThemableImageStyleContent PopUpBackgroundColor { get { return _popUpBackgroundColor; } }

    public UiThemableImageStyleContent HintOverlayColor { get { return _hintOverlayColor; } }

    public Sprite SwitchOuterSprite { get { return _switchOuterSprite; } }

    public Sprite SwitchInnerSprite { get { return _switchInnerSprite; } }

    public Sprite SwitchKnobSprite { get { return _switchKnobSprite; } }

    public Color SwitchOuterColor { get { return _switchOuterColor; } }

    public Color SwitchInnerOnColor { get { return _switchInnerOnColor; } }

    public Color SwitchInnerOffColor { get { return _switchInnerOffColor; } }

    public Color SwitchKnobColor { get { return _switchKnobColor; } }

    public Color SwitchOuterDisabledColor { get { return _switchOuterDisabledColor; } }

    public Color SwitchInnerDisabledOnColor { get { return _switchInnerDisabledOnColor; } }

    public Color SwitchInnerDisabledOffColor { get { return _switchInnerDisabledOffColor; } }

    public Color SwitchKnobDisabledColor { get { return _switchKnobDisabledColor; } }

    public Sprite ScrollbarSprite { get { return _scrollbarSprite; } }

    public Color ScrollbarColor { get { return _scrollbarColor; } }
}
