/*
 * Unique holder of the latest messaging registration token, replaced on each refresh.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Unique, App]
public sealed class FirebaseMessagingTokenComponent : IComponent {
    public string Value;
}
