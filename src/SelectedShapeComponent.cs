/*
 * Unique flag that raises self events when it is added or removed.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Unique]
[Event(EventTarget.Self, EventType.Added)]
[Event(EventTarget.Self, EventType.Removed)]
public sealed class SelectedShapeComponent : IComponent
{
}
