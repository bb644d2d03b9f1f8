/// <summary>
/// One fold made in the current level: the folded shape and its direction, so undo can reverse it.
/// </summary>
public class LevelStep
{
    public readonly GameEntity Entity;
    public readonly FoldDirection Direction;

    public LevelStep(GameEntity entity, FoldDirection direction)
    {
        Entity = entity;
        Direction = direction;
    }
}
