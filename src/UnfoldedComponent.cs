/*
 * Stores the mirror axis, sign and edge of the latest unfold, and raises a self event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Event(EventTarget.Self)]
public sealed class UnfoldedComponent : IComponent
{
    public int MirrorAxis;
    public int MirrorSign;
    public int MirrorEdge;
}
