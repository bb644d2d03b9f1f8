/*
 * Unique audio flag for a pattern beat that notifies Any listeners and is removed at cleanup.
 */
using Entitas.CodeGeneration.Attributes;

[Audio, Unique, Event(EventTarget.Any), Cleanup(CleanupMode.RemoveComponent)]
public sealed class BeatPatternComponent : Entitas.IComponent {}
