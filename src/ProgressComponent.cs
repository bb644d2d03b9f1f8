/*
 * Scene load progress, copied each frame from its async operation.
 */
using Entitas.CodeGeneration.Attributes;

[App, Event(EventTarget.Any)]
public sealed class ProgressComponent : Entitas.IComponent
{
    public float Value;
}
