using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class FoldShapeSystem : ReactiveSystem<GameEntity>
{
    readonly Contexts _contexts;
    private readonly IGroup<GameEntity> _shapeEntities;

    public FoldShapeSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
        _shapeEntities = _contexts.game.GetGroup(GameMatcher.Shape);
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Shape, GameMatcher.Fold));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasShape && entity.hasFold;
    }

    /// <summary>
    /// Fold requests are consumed even when the level is complete or the fold is blocked.
    /// </summary>
    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            if (!_contexts.game.isLevelComplete)
            {
                int mirrorAxis = Math.Abs((int) e.fold.Direction) - 1;
                int mirrorSign = Math.Sign((int) e.fold.Direction);
                var foldedShape = Fold(e.shape.Tiles, e.fold.Direction, out var mirrorEdge);
                var success = HasRoom(_contexts.game, _shapeEntities, e, foldedShape);

                // A shape is folded or unfolded, never both, so the old unfold result is dropped.
                if (e.hasUnfolded)
                {
                    e.RemoveUnfolded();
                }

                // Folded is set before Shape is replaced, so shape listeners already see the mirror
                // data; a blocked fold leaves the shape as it is.
                e.ReplaceFolded(success, mirrorAxis, mirrorSign, mirrorEdge);
                if (success)
                {
                    e.ReplaceShape(foldedShape);

                    var levelSteps = _contexts.game.hasLevelSteps ? _contexts.game.levelSteps.Value : new Stack<LevelStep>();
                    levelSteps.Push(new LevelStep(e, e.fold.Direction));
                    _contexts.game.ReplaceLevelSteps(levelSteps);
                }
            }

            e.RemoveFold();
        }
    }

    /// <summary>
    /// The tiles plus their mirror across the outer edge of the extreme tile in the direction, as
    /// Shape.Fold does; the edge is that tile's coordinate on the mirror axis.
    /// </summary>
    public static HashSet<Vector2Int> Fold(HashSet<Vector2Int> tiles, FoldDirection direction, out int mirrorEdge)
    {
        int mirrorAxis = Math.Abs((int) direction) - 1;
        int mirrorSign = Math.Sign((int) direction);
        mirrorEdge = tiles.OrderByDescending(t => t[mirrorAxis] * mirrorSign).First()[mirrorAxis];

        var foldedShape = new HashSet<Vector2Int>(tiles);
        foreach (var tilePos in tiles)
        {
            var mirroredPos = tilePos;
            mirroredPos[mirrorAxis] = 2 * mirrorEdge - mirroredPos[mirrorAxis] + mirrorSign;
            foldedShape.Add(mirroredPos);
        }

        return foldedShape;
    }

    /// <summary>
    /// Every new tile must be a level cell that no shape holds.
    /// </summary>
    public static bool HasRoom(GameContext game, IGroup<GameEntity> shapeEntities, GameEntity shape, HashSet<Vector2Int> foldedShape)
    {
        if (!game.hasLevelShape)
        {
            return false;
        }

        var shapes = shapeEntities.AsEnumerable().Where(s => !s.isDestroyed).ToList();
        return foldedShape.All(t => shape.shape.Tiles.Contains(t) ||
                                    game.levelShape.Tiles.Contains(t) && !shapes.Any(s => s.shape.Tiles.Contains(t)));
    }
}
