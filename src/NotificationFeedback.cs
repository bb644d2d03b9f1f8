/// <summary>
/// Haptic notification kinds, with None at zero, the enum's default value.
/// </summary>
public enum NotificationFeedback
{
    None,
    Success,
    Warning,
    Error
}
