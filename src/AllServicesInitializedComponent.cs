/*
 * Unique app flag marking that no entity still awaits initialization.
 */
using Entitas.CodeGeneration.Attributes;

[App, Unique, Event(EventTarget.Any, EventType.Added, 10), FlagPrefix("are")]
public sealed class AllServicesInitializedComponent : Entitas.IComponent { }
