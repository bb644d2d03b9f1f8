/// <summary>
/// Lets a part register for theme changes and receive the new config.
/// </summary>
public interface IThemeable
{
    bool IsThemeable { get; set; }
    void AddThemeEventListeners();
    void RemoveThemeEventListeners();
    void OnThemeChanged(IThemeConfig themeConfig);
}
