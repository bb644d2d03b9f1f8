/*
 * Carries one received push message; the entity is destroyed by the generated cleanup step.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Firebase.Messaging;

[Cleanup(CleanupMode.DestroyEntity), App]
public sealed class FirebaseMessagingMessageComponent : IComponent {
    public FirebaseMessage Value;
}
