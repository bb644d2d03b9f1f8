/*
 * Integer color value on an entity that raises a self event when set.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Event(EventTarget.Self)]
public sealed class ShapeColorComponent : IComponent
{
    public int Value;
}
