/*
 * Unique app flag; adding or removing it notifies Any-target listeners.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[App, Unique, Event(EventTarget.Any), Event(EventTarget.Any, EventType.Removed)]
public sealed class VibrationEnabledComponent : IComponent
{
}
