/*
 * Colors a UI Image from the active theme. The Style value picks an icon entry from the theme
 * config, and that entry's Color is applied on enable and whenever the owning UiElement reports a
 * theme change. The theme is read lazily from the shared config context and cached until disable
 * or the next theme event. With IsThemeable false, no theme color is applied, so the Color
 * property is left under manual control.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UiIconStyleContent
{
    public Color Color;
}

[RequireComponent(typeof(UiElement))]
public class UiIcon : MonoBehaviour, IThemeable
{
    public Image Image;
    public UiIconStyle Style;
    [SerializeField] bool _isThemeable = true;

    UiElement _uiElement;
    IThemeConfig _themeConfig;

    UiIconStyleContent GetStyleContent(UiIconStyle style)
    {
        switch (style)
        {
            case UiIconStyle.InGame: return Theme.InGameIcon;
            case UiIconStyle.SplashScreen: return Theme.SplashScreenIcon;
            // Any style not listed above falls back to the in-game icon colors.
            default: return Theme.InGameIcon;
        }
    }

    public Color Color
    {
        get { return Image.color; }
        set { Image.color = value; }
    }

    void UpdateState()
    {
        if (IsThemeable)
        {
            var styleContent = GetStyleContent(Style);
            Image.color = styleContent.Color;
        }
    }

    #region IUiElement
    public UiElement UiElement { get { return _uiElement ?? (_uiElement = GetComponent<UiElement>()); } }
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
        AddThemeEventListeners();
        UpdateState();
    }

    void OnDisable()
    {
        RemoveThemeEventListeners();
        // Clearing the cache makes the next enable read the theme from the config context again
        // rather than keeping one from before.
        _themeConfig = null;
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
        // The theme passed by the event replaces the cache before UpdateState, so GetStyleContent
        // reads the new colors.
        _themeConfig = themeConfig;
        UpdateState();
    }
    #endregion
}
