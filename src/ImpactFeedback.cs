/// <summary>
/// Haptic impact strengths, with None at zero, the enum's default value.
/// </summary>
public enum ImpactFeedback
{
    None,
    Light,
    Medium,
    Heavy
}
