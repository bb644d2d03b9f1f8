/*
 * Reacts to shape entities that gain an Unfold request. Unless the level is complete, it turns the
 * direction into an axis and a sign, finds the shape's midpoint along that axis and keeps only the
 * tiles on the sign's side of it. It then clears any Folded record and stores the Unfolded mirror
 * data before replacing the tiles. The request is removed even when the level is complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class UnfoldShapeSystem : ReactiveSystem<GameEntity>
{
    readonly Contexts _contexts;
    private readonly IGroup<GameEntity> _shapeEntities;
    private readonly List<GameEntity> _shapeEntityBuffer = new List<GameEntity>();

    public UnfoldShapeSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
        _shapeEntities = _contexts.game.GetGroup(GameMatcher.Shape);
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Shape, GameMatcher.Unfold));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasShape && entity.hasUnfold;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        _shapeEntities.GetEntities(_shapeEntityBuffer);

        foreach (var e in entities)
        {
            if (!_contexts.game.isLevelComplete)
            {
                // The enum value's magnitude picks the Vector2Int axis and its sign picks the
                // side: a value of -2 gives axis 1 (y) and sign -1.
                int mirrorAxis = Math.Abs((int) e.unfold.Direction) - 1;
                int mirrorSign = Math.Sign((int) e.unfold.Direction);

                var unfoldingShape = new List<Vector2Int>(e.shape.Tiles);
                // Sorting by coordinate times sign puts the tile farthest against the direction
                // first and the one farthest along it last.
                var sorted = unfoldingShape.OrderBy(t => t[mirrorAxis] * mirrorSign);
                var minimum = sorted.First();
                var maximum = sorted.Last();

                // The midpoint uses integer division, which truncates toward zero: with sign 1,
                // minimum 1 and maximum 6 give 1 + 5/2 = 3; with sign -1, minimum 6 and maximum 1
                // give 6 + (-5)/2 = 4.
                int mirrorEdge = minimum[mirrorAxis] + (maximum[mirrorAxis] - minimum[mirrorAxis]) / 2;

                Debug.Log(mirrorEdge);

                // Tiles short of edge + 0.5 along the signed axis are dropped: with sign 1 and
                // edge 3 it keeps coordinates 4 and up, and with sign -1 and edge 4 it keeps 3 and
                // below.
                unfoldingShape.RemoveAll(t => t[mirrorAxis] * mirrorSign < (mirrorEdge + 0.5f * mirrorSign) * mirrorSign);
                
                // Folded is removed before Unfolded is set, so an entity never carries both after
                // this step.
                if (e.hasFolded)
                {
                    e.RemoveFolded();
                }

                e.ReplaceUnfolded(mirrorAxis, mirrorSign, mirrorEdge);
                e.ReplaceShape(new HashSet<Vector2Int>(unfoldingShape));
            }

            // Removing the request ensures it is handled once, even when the level is complete.
            e.RemoveUnfold();
        }
    }
}
