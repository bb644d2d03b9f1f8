/*
 * Unique app flag set once no scene entity is still marked preloading.
 */
using Entitas.CodeGeneration.Attributes;

[App, Unique, Event(EventTarget.Any, EventType.Added, 10), FlagPrefix("are")]
public sealed class AllScenesPreloadedComponent : Entitas.IComponent { }
