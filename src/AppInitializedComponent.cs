/*
 * Unique app flag marking startup complete; its Added event notifies Any listeners with priority
 * 100.
 */
using Entitas.CodeGeneration.Attributes;

[App, Unique, Event(EventTarget.Any, EventType.Added, 100)]
public sealed class AppInitializedComponent : Entitas.IComponent {}
