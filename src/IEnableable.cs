/// <summary>
/// UI contract for an enabled flag, plus listener hooks for changes to its own state and its
/// parent's.
/// </summary>
public interface IEnableable
{
    bool IsEnabled { get; set; }
    void AddEnableEventListeners();
    void RemoveEnableEventListeners();
    void OnEnabledChanged(UiElement uiElement, bool value);
    void OnParentEnabledChanged(UiElement uiElement, bool isEnabled);
}
