/*
 * Implements an on/off switch whose knob slides between two anchored positions and whose images
 * take their sprites and colors from the current theme. A click, or a press that leaves the
 * switch, flips the state through SetIsToggled, which redraws and then notifies listeners.
 * UpdateState is the single redraw path, called on enable, on enable changes of the element or its
 * parents, and on theme changes. It tweens only when the one-shot animated flag is set and picks
 * enabled or disabled colors. Pointer input is ignored while the element is disabled in its
 * hierarchy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UiElement))]
public class UiSwitch : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerExitHandler, IEnableable, IThemeable
{
    public delegate void UiSwitchClickDelegate(UiSwitch s);

    public UiImage Outer;
    public UiImage Inner;
    public UiImage Knob;

    public float   ToggleDuration;
    public Vector2 ToggleOnPosition;
    public Vector2 ToggleOffPosition;

    /// <summary>
    /// Starts true, so a switch is on until code sets it otherwise.
    /// </summary>
    bool                _isToggled = true;
    UiSwitchClickDelegate _onToggle;

    bool _isPointerDown;
    /// <summary>
    /// One-shot flag set by SetIsToggled, read by UpdateState and UpdateInnerColor, and cleared at
    /// the end of UpdateState, so redraws from enable or theme events jump without tweening.
    /// </summary>
    bool _isAnimated;

    public bool IsToggled => _isToggled;
    

    bool RespondsToInteraction => UiElement.IsEnabledInHierarchy(UiElement);

    /// <summary>
    /// Listeners fire even when the value is unchanged, and for calls from code as well as user
    /// input.
    /// </summary>
    public void SetIsToggled(bool isToggled, bool animated)
    {
        _isToggled = isToggled;
        _isAnimated = animated;

        UpdateState( );
        _onToggle?.Invoke(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if ( RespondsToInteraction )
        {
            // Clearing the pressed flag here keeps a later exit event from flipping the state a
            // second time.
            _isPointerDown = false;

            SetIsToggled(!IsToggled, true);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if ( RespondsToInteraction )
        {
            _isPointerDown = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // A press that leaves the switch toggles it at exit, and clearing the flag stops further
        // exits from toggling again.
        if ( RespondsToInteraction && _isPointerDown )
        {
            _isPointerDown = false;

            SetIsToggled(!IsToggled, true);
        }
    }

    public void AddToggleListener(UiSwitchClickDelegate onToggle)
    {
        _onToggle += onToggle;
   
    }

    public void RemoveToggleListener(UiSwitchClickDelegate onToggle)
    {
        _onToggle -= onToggle;
    }

    void UpdateState( )
    {
        var toggledPosition = _isToggled ? ToggleOnPosition : ToggleOffPosition;

        // Example: toggling off with animation tweens the knob from its current position to
        // ToggleOffPosition over ToggleDuration seconds; otherwise it snaps there.
        if ( _isAnimated )
        {
            RectTransform rt = Knob.GetComponent<RectTransform>();
            rt.DOAnchorPos(toggledPosition, ToggleDuration).Play();
        }
        else
        {
            Knob.GetComponent<RectTransform>( ).anchoredPosition = toggledPosition;
        }

        if ( IsThemeable )
        {
            Outer.Sprite = Theme.SwitchOuterSprite;
            Inner.Sprite = Theme.SwitchInnerSprite;
            Knob.Sprite  = Theme.SwitchKnobSprite;

            // Uses the hierarchy check, so a disabled parent also selects the disabled palette; in
            // both palettes the inner color still tells on from off.
            if ( UiElement.IsEnabledInHierarchy(UiElement) )
            {
                Outer.Color = Theme.SwitchOuterColor;

                UpdateInnerColor(_isToggled ? Theme.SwitchInnerOnColor : Theme.SwitchInnerOffColor);
            

                Knob.Color  = Theme.SwitchKnobColor;
            }
            else
            {
                Outer.Color = Theme.SwitchOuterDisabledColor;

                UpdateInnerColor(_isToggled ? Theme.SwitchInnerDisabledOnColor : Theme.SwitchInnerDisabledOffColor);

                Knob.Color  = Theme.SwitchKnobDisabledColor;
            }
        }
        
        _isAnimated = false;
    }

    /// <summary>
    /// Tweens the inner color from its current value to the target when the animated flag is set,
    /// otherwise sets it at once.
    /// </summary>
    void UpdateInnerColor(Color color)
    {
        if ( _isAnimated )
        {
            DOTween.To(( ) => Inner.Color, c => Inner.Color = c, color, ToggleDuration).Play();
        }
        else
        {
            Inner.Color = color;
        }
    }
   

    #region IEnableable

    UiElement   _uiElement;

    public UiElement UiElement => _uiElement ?? ( _uiElement = GetComponent<UiElement>( ) );

    public bool IsEnabled
    {
        get { return UiElement.IsEnabled; }
        set { UiElement.IsEnabled = value; }
    }
    #endregion

    #region IThemeable

    [SerializeField]
    bool _isThemeable = true;

    public bool IsThemeable
    {
        get { return _isThemeable; }
        set     { _isThemeable = value; }
    }

    IThemeConfig _themeConfig;

    /// <summary>
    /// Replaced by whatever OnThemeChanged delivers, and cleared in OnDisable so that re-enabling
    /// reads the shared theme again.
    /// </summary>
    IThemeConfig Theme => _themeConfig ?? ( _themeConfig = Contexts.sharedInstance.config.theme );

    void OnEnable( )
    {
        AddEnableEventListeners( );
        AddThemeEventListeners( );

        UpdateState( );
    }

    void OnDisable( )
    {
        RemoveEnableEventListeners( );
        RemoveThemeEventListeners( );

        _themeConfig = null;
    }

    public void AddEnableEventListeners( )
    {
        UiElement.OnEnabledChanged       += OnEnabledChanged;
        UiElement.OnParentEnabledChanged += OnParentEnabledChanged;
    }

    public void RemoveEnableEventListeners( )
    {
        UiElement.OnEnabledChanged       -= OnEnabledChanged;
        UiElement.OnParentEnabledChanged -= OnParentEnabledChanged;
    }

    public void OnEnabledChanged(UiElement uiElement, bool value)
    {
        UpdateState( );
    }

    public void OnParentEnabledChanged(UiElement uiElement, bool isEnabled)
    {
        UpdateState( );
    }

    public void AddThemeEventListeners( )
    {
        UiElement.OnThemeChanged += OnThemeChanged;
    }

    public void RemoveThemeEventListeners( )
    {
        UiElement.OnThemeChanged -= OnThemeChanged;
    }

    public void OnThemeChanged(IThemeConfig themeConfig)
    {
        _themeConfig = themeConfig;

        UpdateState( );
    }

    #endregion
}
