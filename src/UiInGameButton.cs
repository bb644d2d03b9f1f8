/*
 * Themed button built on a UiElement. Pointer down switches border and icon to the theme's down
 * colors and plays the theme's button sound by creating an audio entity. Pointer up restores the
 * up colors, and a click invokes the registered listeners. Each pointer handler does nothing
 * unless the UiElement is enabled in its hierarchy. UpdateState runs on enable and on the
 * UiElement's enable, parent-enable and theme events, and chooses the up colors when the button is
 * enabled and the disabled colors otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class UiInGameButtonStyleContent
{
    public Color UpBorderColor;
    public Color UpIconColor;

    public Color DownBorderColor;
    public Color DownIconColor;

    public Color DisabledBorderColor;
    public Color DisabledIconColor;
}

[RequireComponent(typeof(UiElement))]
public class UiInGameButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IEnableable, IThemeable
{
    public UiImage Image;
    public UiImage Icon;
    public UiInGameButtonStyle Style;
    [SerializeField] bool _isThemeable = true;

    public delegate void UiButtonClickDelegate(UiInGameButton button);
    UiButtonClickDelegate _onClick;

    UiElement _uiElement;
    IThemeConfig _themeConfig;

    UiInGameButtonStyleContent GetStyleContent(UiInGameButtonStyle style)
    {
        // The theme has a single in-game button entry, returned whatever Style is.
        return Theme.InGameButton;
    }

    bool RespondsToInteraction
    {
        get
        {
            return UiElement.IsEnabledInHierarchy(UiElement);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (RespondsToInteraction)
        {
            // With IsThemeable false, press and release leave the colors alone.
            if (IsThemeable)
            {
                UpdateButtonDown();
            }
            // The sound plays even when IsThemeable is false; only the color change depends on
            // that flag.
            var contexts = Contexts.sharedInstance;
            contexts.audio.CreateEntity()
                         .AddAudio(Theme.Button.Sound);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (RespondsToInteraction)
        {
            if (IsThemeable)
            {
                UpdateButtonUp();
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (RespondsToInteraction)
        {
            // The null check and the call use the same local delegate, and every listener in the
            // combined list receives this button.
            var onClick = _onClick;
            if (onClick != null)
            {
                onClick.Invoke(this);
            }
        }
    }

    public void AddClickListener(UiButtonClickDelegate onClick)
    {
        // Delegates combine, so adding the same listener twice makes it run twice per click; each
        // removal takes out one instance.
        _onClick += onClick;
    }

    public void RemoveClickListener(UiButtonClickDelegate onClick)
    {
        _onClick -= onClick;
    }

    void UpdateState()
    {
        if (IsThemeable)
        {
            // This is the same hierarchy check the pointer handlers use, so a button shown in
            // disabled colors also ignores input.
            if (UiElement.IsEnabledInHierarchy(UiElement))
            {
                UpdateButtonUp();
            }
            else
            {
                UpdateButtonDisabled();
            }
        }
    }

    void UpdateButtonUp()
    {
        var styleContent = GetStyleContent(Style);
        Image.Color = styleContent.UpBorderColor;
        Icon.Color = styleContent.UpIconColor;
    }

    void UpdateButtonDown()
    {
        var styleContent = GetStyleContent(Style);
        Image.Color = styleContent.DownBorderColor;
        Icon.Color = styleContent.DownIconColor;
    }

    void UpdateButtonDisabled()
    {
        var styleContent = GetStyleContent(Style);
        Image.Color = styleContent.DisabledBorderColor;
        Icon.Color = styleContent.DisabledIconColor;
    }

    #region IUiElement
    public UiElement UiElement { get { return _uiElement ?? (_uiElement = GetComponent<UiElement>()); } }
    #endregion

    #region IEnableable
    public bool IsEnabled
    {
        get { return UiElement.IsEnabled; }
        // The enabled state lives on the UiElement; this button only reacts to it through the
        // enable listeners.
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
        // OnEnable adds listeners every time it runs. OnDisable must remove both sets, or each
        // re-enable would stack duplicate handlers and UpdateState would run several times per
        // event.
        AddEnableEventListeners();
        AddThemeEventListeners();
        UpdateState();
    }

    void OnDisable()
    {
        RemoveEnableEventListeners();
        RemoveThemeEventListeners();
        // Dropping the cached theme makes the next Theme access read the shared config again.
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
        UpdateState();
    }

    /// <summary>
    /// Both enable handlers ignore their arguments and recompute the colors from the hierarchy
    /// check.
    /// </summary>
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
        _themeConfig = themeConfig;
        UpdateState();
    }
    #endregion
}
