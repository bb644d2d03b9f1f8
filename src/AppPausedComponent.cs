/*
 * Unique app flag whose Added and Removed events notify Any listeners.
 */
using Entitas.CodeGeneration.Attributes;

[App, Unique, Event(EventTarget.Any, EventType.Added), Event(EventTarget.Any, EventType.Removed)]
public sealed class AppPausedComponent : Entitas.IComponent {}
