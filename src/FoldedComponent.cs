/*
 * Records a fold's success flag and its mirror axis, sign and edge, and raises a self event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Event(EventTarget.Self)]
public sealed class FoldedComponent : IComponent
{
    public bool Success;
    public int MirrorAxis;
    public int MirrorSign;
    public int MirrorEdge;
}
