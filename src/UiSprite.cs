/*
 * Swaps a UiImage sprite according to the active theme. The Style value selects the main-menu
 * play-button or title entry of the theme config, and that entry's Sprite is assigned on enable
 * and on each theme change reported by the UiElement. The theme is fetched lazily from the shared
 * config context and cached until disable or a theme event replaces it. With IsThemeable false, no
 * theme sprite is assigned, so the Sprite property keeps whatever is set directly.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UiSpriteStyleContent
{
    public Sprite Sprite;
}

[RequireComponent(typeof(UiElement))]
public class UiSprite : MonoBehaviour, IThemeable
{
    public UiImage Image;
    public UiSpriteStyle Style;
    [SerializeField] bool _isThemeable = true;

    UiElement _uiElement;
    IThemeConfig _themeConfig;

    UiSpriteStyleContent GetStyleContent(UiSpriteStyle style)
    {
        switch (style)
        {
            case UiSpriteStyle.PlayButton: return Theme.MainMenuPlayButton;
            case UiSpriteStyle.Title: return Theme.MainMenuTitle;
            // Any other style falls back to the title sprite.
            default: return Theme.MainMenuTitle;
        }
    }

    public Sprite Sprite
    {
        get { return Image.Sprite; }
        set { Image.Sprite = value; }
    }

    void UpdateState()
    {
        if (IsThemeable)
        {
            var styleContent = GetStyleContent(Style);
            // A null sprite in the theme entry is passed on to the image as null.
            Image.Sprite = styleContent.Sprite;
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
        // Clearing the cache forces a fresh read of the shared theme on the next enable.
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
        // Storing the event's theme first means UpdateState uses it rather than the previously
        // cached config.
        _themeConfig = themeConfig;
        UpdateState();
    }
    #endregion
}
