/*
 * Drives a themed text button from Unity pointer events, and acts only while its UiElement counts
 * as enabled in the hierarchy. Pointer down tints the image with the theme's down color and
 * requests the click sound as an entity in the audio context. Pointer up, and every enable or
 * theme change, calls UpdateState, which restores the sprite, the up or disabled color and the
 * label style. A click calls the listeners added through AddClickListener. OnEnable subscribes to
 * the UiElement's events and redraws; OnDisable unsubscribes and drops the cached theme.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Text button of the UI kit, themed by the theme's Button entry: sprite and up, down or disabled
/// color for the image, label style for the label, and the click sound.
/// </summary>
[RequireComponent(typeof(UiElement))]
public class UiButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IEnableable, IThemeable
{
    public UiImage Image;
    public UiLabel Label;
    /// <summary>
    /// When false, the image and label keep whatever they were given, while the sound and the click
    /// listeners still work.
    /// </summary>
    [SerializeField] bool _isThemeable = true;

    public delegate void UiButtonClickDelegate(UiButton button);
    /// <summary>
    /// Multicast: each AddClickListener call appends, so a listener added twice runs twice per
    /// click; nothing in this class removes listeners.
    /// </summary>
    UiButtonClickDelegate _onClick;

    UiElement _uiElement;
    IThemeConfig _themeConfig;

    bool RespondsToInteraction
    {
        get
        {
            return UiElement.IsEnabledInHierarchy(UiElement);
        }
    }

    /// <summary>
    /// The sound plays on press, like UiInGameButton's, so it sounds even if the pointer is
    /// released outside the button.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (RespondsToInteraction)
        {
            if (IsThemeable)
            {
                Image.Color = Theme.Button.DownColor;
            }
            Contexts.sharedInstance.audio.CreateEntity()
                                   .AddAudio(Theme.Button.Sound);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (RespondsToInteraction)
        {
            // Unity sends pointer up to the object that took the press, so the down color is
            // undone even when the release lands outside the button.
            UpdateState();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (RespondsToInteraction)
        {
            // Copying the delegate first means the value that was checked for null is the one
            // invoked.
            var onClick = _onClick;
            if (onClick != null)
            {
                onClick.Invoke(this);
            }
        }
    }

    public void AddClickListener(UiButtonClickDelegate onClick)
    {
        _onClick += onClick;
    }

    void UpdateState()
    {
        if (IsThemeable)
        {
            var styleContent = Theme.Button;
            Image.Sprite = styleContent.Sprite;
            // Uses the same check as the pointer handlers, so the button looks disabled exactly
            // when it ignores pointer input.
            Image.Color = UiElement.IsEnabledInHierarchy(UiElement) ? styleContent.UpColor : styleContent.DisabledColor;
            // The label style is skipped when no Label is assigned or the theme gives no style, so
            // a button without a label still themes its image.
            if (Label != null && styleContent.LabelStyle != null)
            {
                Label.SetStyle(styleContent.LabelStyle.Content);
            }
        }
    }

    #region IUiElement
    /// <summary>
    /// Cached on first use; RequireComponent keeps a UiElement on the same GameObject.
    /// </summary>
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
        // Redraws after subscribing, because enable or theme changes made while the button was
        // disabled were not heard.
        UpdateState();
    }

    void OnDisable()
    {
        RemoveEnableEventListeners();
        RemoveThemeEventListeners();
        // Clearing the cache makes the next access read the config's current theme, since theme
        // changes are not heard while the button is disabled.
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
        // Keeps the pushed theme, so later pointer-down colors and sounds also come from it.
        _themeConfig = themeConfig;
        UpdateState();
    }
    #endregion
}
