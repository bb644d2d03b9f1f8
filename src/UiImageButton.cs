/*
 * Drives a themed icon button from Unity pointer events, and acts only while its UiElement counts
 * as enabled in the hierarchy. Pointer down tints the image with the ImageButton down color and
 * requests a sound as an entity in the audio context. Pointer up, enable changes and theme changes
 * call UpdateState, which sets the up or disabled color. Only the image color is themed; the
 * sprite stays as assigned. Listeners added with AddClickListener run on each click. OnEnable
 * subscribes and redraws, and OnDisable unsubscribes and drops the cached theme.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Icon-only button of the UI kit, tinted by the theme's ImageButton entry for the up, down and
/// disabled states; it plays the theme's button sound.
/// </summary>
[RequireComponent(typeof(UiElement))]
public class UiImageButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IEnableable, IThemeable
{
    public UiImage Image;
    /// <summary>
    /// When false, the image keeps its own color, while the sound and the clicks still work.
    /// </summary>
    [SerializeField] bool _isThemeable = true;

    public delegate void UiImageButtonClickDelegate(UiImageButton button);
    /// <summary>
    /// Multicast: each AddClickListener call appends, so a listener added twice runs twice per
    /// click; nothing in this class removes listeners.
    /// </summary>
    UiImageButtonClickDelegate _onClick;

    UiElement _uiElement;
    IThemeConfig _themeConfig;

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
            if (IsThemeable)
            {
                Image.Color = Theme.ImageButton.DownColor;
            }
            // The sound comes from the theme's Button entry, not ImageButton, so both button kinds
            // share one sound.
            Contexts.sharedInstance.audio.CreateEntity()
                                   .AddAudio(Theme.Button.Sound);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (RespondsToInteraction)
        {
            // Unity sends pointer up to the object that took the press, so the down tint is undone
            // even when the release lands elsewhere.
            UpdateState();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (RespondsToInteraction)
        {
            var onClick = _onClick;
            if (onClick != null)
            {
                onClick.Invoke(this);
            }
        }
    }

    public void AddClickListener(UiImageButtonClickDelegate onClick)
    {
        _onClick += onClick;
    }

    void UpdateState()
    {
        if (IsThemeable)
        {
            var styleContent = Theme.ImageButton;
            // Uses the same check as the pointer handlers, so the icon looks disabled exactly when
            // it ignores input.
            Image.Color = UiElement.IsEnabledInHierarchy(UiElement) ? styleContent.UpColor : styleContent.DisabledColor;
        }
    }

    #region IUiElement
    public UiElement UiElement { get { return _uiElement ?? (_uiElement = GetComponent<UiElement>()); } }
    #endregion

    #region IEnableable
    public bool IsEnabled
    {
        get { return UiElement.IsEnabled; }
        set { UiElement.IsEnabled = value; }
    }
    #endregion

    #region IThemeable
    public bool IsThemeable { get { return _isThemeable; } set { _isThemeable = value; } }
    #endregion

    #region Helper
    /// <summary>
    /// Read from the shared config on first use, and kept until OnThemeChanged replaces it or
    /// OnDisable clears it.
    /// </summary>
    IThemeConfig Theme { get { return _themeConfig ?? (_themeConfig = Contexts.sharedInstance.config.theme); } }
    #endregion

    #region Monobehaviour
    void OnEnable()
    {
        AddEnableEventListeners();
        AddThemeEventListeners();
        // Redraws after subscribing, because changes made while the button was disabled were not
        // heard.
        UpdateState();
    }

    void OnDisable()
    {
        RemoveEnableEventListeners();
        RemoveThemeEventListeners();
        // Clearing the cache makes the next access read the config's current theme, since theme
        // changes go unheard while the button is disabled.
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
        // Keeps the pushed theme, so later pointer-down colors come from it.
        _themeConfig = themeConfig;
        UpdateState();
    }
    #endregion
}
