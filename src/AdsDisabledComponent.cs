/*
 * Unique app-wide flag exposed as areAdsDisabled, with events when added or removed.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique, FlagPrefix("are"),
 Event(EventTarget.Any, EventType.Added), Event(EventTarget.Any, EventType.Removed)]
public sealed class AdsDisabledComponent : IComponent {}
