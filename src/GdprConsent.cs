/// <summary>
/// Consent states: awaiting the user's choice, not needed, opted in, or opted out.
/// </summary>
public enum GdprConsent
{
    RequiresUserInput,
    NotRequired,
    OptIn,
    OptOut
}
