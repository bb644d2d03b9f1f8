/*
 * Unique audio flag for an on beat that notifies Any listeners and is removed at cleanup.
 */
using Entitas.CodeGeneration.Attributes;

[Audio, Unique, Event(EventTarget.Any), Cleanup(CleanupMode.RemoveComponent)]
public sealed class OnBeatComponent : Entitas.IComponent {}
