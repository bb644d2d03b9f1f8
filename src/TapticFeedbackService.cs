/// <summary>
/// Plays haptic feedback on the device; whether vibration is enabled is checked by its callers.
/// </summary>
public class TapticFeedbackService
{
    public static TapticFeedbackService Instance;

    readonly TapticDevice _device;

    public TapticFeedbackService(TapticDevice device)
    {
        _device = device;
    }

    public void Impact(ImpactFeedback feedback)
    {
        _device.Play("Impact " + feedback);
    }

    public void Notification(NotificationFeedback feedback)
    {
        _device.Play("Notification " + feedback);
    }

    public void Selection()
    {
        _device.Play("Selection");
    }
}
