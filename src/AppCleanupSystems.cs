/// <summary>
/// Groups the app context's cleanup systems, which destroy entities carrying messaging message,
/// Destroyed or taptic feedback components.
/// </summary>
public sealed class AppCleanupSystems : Feature
{
	public AppCleanupSystems(Contexts contexts)
	{
		Add(new DestroyFirebaseMessagingMessageAppSystem(contexts));
		Add(new DestroyDestroyedAppSystem(contexts));
		Add(new DestroyTapticImpactFeedbackAppSystem(contexts));
		Add(new DestroyTapticNotificationFeedbackAppSystem(contexts));
		Add(new DestroyTapticSelectionFeedbackAppSystem(contexts));
	}
}
