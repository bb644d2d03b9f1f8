/*
 * Unique muted flag whose Added and Removed events notify Any listeners.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio, Unique, Event(EventTarget.Any, EventType.Added), Event(EventTarget.Any, EventType.Removed)]
public sealed class MutedComponent : IComponent { }
