/*
 * Tints a UiImage with a theme color chosen by Style: the pop-up background or the hint overlay.
 * The color is applied on enable, on the UiElement's enable and parent-enable events, and on theme
 * changes. The theme is cached from the shared config context until disable or a theme event.
 * Unlike the button, there is no disabled color, so enable events only reapply the same theme
 * color.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UiThemableImageStyleContent
{
    public Color Color;
}

[RequireComponent(typeof(UiElement))]
public class UiThemableImage : MonoBehaviour, IEnableable, IThemeable
{
    public UiImage Image;
    public UiThemableImageStyle Style;
    [SerializeField] bool _isThemeable = true;

    UiElement _uiElement;
    IThemeConfig _themeConfig;

    UiThemableImageStyleContent GetStyleContent(UiThemableImageStyle style)
    {
        switch (style)
        {
            case UiThemableImageStyle.PopUp: return Theme.PopUpBackgroundColor;
            case UiThemableImageStyle.HintOverlay: return Theme.HintOverlayColor;
            // Any other style falls back to the pop-up background color.
            default: return Theme.PopUpBackgroundColor;
        }
    }

    void UpdateState()
    {
        if (IsThemeable)
        {
            // The IsThemeable check lives here, so UpdateVisual by itself always applies the theme
            // color.
            UpdateVisual();
        }
    }

    void UpdateVisual()
    {
        var styleContent = GetStyleContent(Style);
        Image.Color = styleContent.Color;
    }

    #region IUiElement
    public UiElement UiElement { get { return _uiElement ?? (_uiElement = GetComponent<UiElement>()); } }
    #endregion

    #region IEnableable
    public bool IsEnabled
    {
        get { return UiElement.IsEnabled; }
        // The enabled state is stored on the UiElement, and changes reach this component only
        // through the enable listeners.
        set { UiElement.IsEnabled = value; }
    }
    #endregion

    #region IThemeable
    public bool IsThemeable { get { return _isThemeable; } set { _isThemeable = value; } }
    #endregion

    #region Helper
    IThemeConfig Theme { get { return _themeConfig ?? (_themeConfig = Contexts.sharedInstance.config.theme); } }
    #endregion

    #region Monobehaviour
    void OnEnable()
    {
        AddEnableEventListeners();
        AddThemeEventListeners();
        // Listeners are added before the first UpdateState. OnDisable removes them, so repeated
        // enables don't stack duplicate handlers.
        UpdateState();
    }

    void OnDisable()
    {
        RemoveEnableEventListeners();
        RemoveThemeEventListeners();
        // Clearing the cache makes the next enable read the current theme from the config context.
        _themeConfig = null;
    }
    #endregion

    #region IEnableable
    public void AddEnableEventListeners()
    {
        UiElement.OnEnabledChanged += OnEnabledChanged;
        UiElement.OnParentEnabledChanged += OnParentEnabledChanged;
    }

    public void RemoveEnableEventListeners()
    {
        UiElement.OnEnabledChanged -= OnEnabledChanged;
        UiElement.OnParentEnabledChanged -= OnParentEnabledChanged;
    }

    public void OnEnabledChanged(UiElement uiElement, bool value)
    {
        // The color never depends on the enabled state here, so this just reapplies the current
        // theme color.
        UpdateState();
    }

    public void OnParentEnabledChanged(UiElement uiElement, bool isEnabled)
    {
        UpdateState();
    }
    #endregion

    #region IThemeable
    public void AddThemeEventListeners()
    {
        UiElement.OnThemeChanged += OnThemeChanged;
    }

    public void RemoveThemeEventListeners()
    {
        UiElement.OnThemeChanged -= OnThemeChanged;
    }

    public void OnThemeChanged(IThemeConfig themeConfig)
    {
        // The event's theme replaces the cache before UpdateState, so the new color is read.
        _themeConfig = themeConfig;
        UpdateState();
    }
    #endregion
}
