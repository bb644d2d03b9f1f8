/*
 * Flag component that raises a self event when added to an entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Event(EventTarget.Self)]
public sealed class ShapeCompleteComponent : IComponent
{
}
