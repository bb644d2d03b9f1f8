/*
 * Paints the horizontal and vertical scrollbar images with the current theme's scrollbar sprite
 * and color, and repaints them whenever the sibling UiElement reports a theme change. The theme is
 * read lazily from the shared config context and cached. Listeners are added on enable and removed
 * on disable, which also clears the cache so the next enable reads the shared theme again.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UiElement))]
public class UiScrollView : MonoBehaviour, IThemeable
{
    public Image HorizontalScrollbar;
    public Image VerticalScrollbar;

    [SerializeField]
    bool _isThemeable = true;

    UiElement _uiElement;

    public UiElement UiElement => _uiElement ?? ( _uiElement = GetComponent<UiElement>( ) );

    public bool IsThemeable
    {
        get { return _isThemeable; }
        set { _isThemeable = value; }
    }

    IThemeConfig _themeConfig;

    IThemeConfig Theme => _themeConfig ?? ( _themeConfig = Contexts.sharedInstance.config.theme );

    void OnEnable( )
    {
        AddThemeEventListeners( );
        UpdateState( );
    }

    void OnDisable( )
    {
        RemoveThemeEventListeners( );

        _themeConfig = null;
    }

    public void AddThemeEventListeners( )
    {
        UiElement.OnThemeChanged += OnThemeChanged;
    }

    public void RemoveThemeEventListeners( )
    {
        UiElement.OnThemeChanged -= OnThemeChanged;
    }

    public void OnThemeChanged( IThemeConfig themeConfig )
    {
        _themeConfig = themeConfig;

        UpdateState( );
    }

    void UpdateState( )
    {
        // With IsThemeable off, the images keep whatever sprite and color they already have, and a
        // missing scrollbar is skipped.
        if ( IsThemeable )
        {
            if ( HorizontalScrollbar != null )
            {
                HorizontalScrollbar.sprite = Theme.ScrollbarSprite;
                HorizontalScrollbar.color  = Theme.ScrollbarColor;
            }

            if ( VerticalScrollbar != null )
            {
                VerticalScrollbar.sprite = Theme.ScrollbarSprite;
                VerticalScrollbar.color  = Theme.ScrollbarColor;
            }
        }
    }
}
