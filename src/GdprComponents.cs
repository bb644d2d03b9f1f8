/*
 * Unique app state: the stored consent value, the one-time proceed decision that listeners
 * observe, and a flag for users who need to give consent.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using GameKit;

[Unique, App, Event(EventTarget.Any)]
public sealed class ContinueWithGdprConsentComponent : IComponent {
    public bool Value;
}

[Unique, App]
public sealed class GdprComponent : IComponent {
    public GdprConsent Value;
}

[Unique, App]
public sealed class UserAffectedByGdprComponent : IComponent {
}
