/*
 * Unique game flag whose addition and whose removal each raise an any-target event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Unique]
[Event(EventTarget.Any, EventType.Added)]
[Event(EventTarget.Any, EventType.Removed)]
public sealed class PauseComponent : IComponent
{
}
