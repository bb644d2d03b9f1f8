/*
 * Holds one FoldDirection value that requests an unfold on an entity.
 */
using Entitas;

public sealed class UnfoldComponent : IComponent
{
    public FoldDirection Direction;
}
