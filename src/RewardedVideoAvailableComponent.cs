/*
 * Unique app flag for rewarded-video availability, with events on addition and removal.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique, 
 Event(EventTarget.Any, EventType.Added), Event(EventTarget.Any, EventType.Removed)]
public sealed class RewardedVideoAvailableComponent : IComponent {}
