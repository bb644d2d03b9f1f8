/*
 * Holds one FoldDirection value on an entity and has no logic of its own.
 */
using Entitas;

public sealed class FoldComponent : IComponent
{
    public FoldDirection Direction;
}
