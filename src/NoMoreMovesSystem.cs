using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;

/// <summary>
/// Fails the level when no incomplete shape can fold in any direction, and shows the NoMoreMoves
/// view; RestartFailedLevelSystem restarts the level once that view is gone.
/// </summary>
public sealed class NoMoreMovesSystem : ReactiveSystem<GameEntity>
{
    public const string ViewAsset = "NoMoreMoves";

    private readonly Contexts _contexts;
    private readonly IGroup<GameEntity> _shapeEntities;

    public NoMoreMovesSystem(Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
        _shapeEntities = _contexts.game.GetGroup(GameMatcher.Shape);
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Shape);
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasShape && !entity.isDestroyed;
    }

    /// <summary>
    /// Completion is worked out here rather than read from ShapeComplete, which is only updated in
    /// the next frame after a fold.
    /// </summary>
    protected override void Execute(List<GameEntity> entities)
    {
        var game = _contexts.game;
        if (!game.hasLevelShape || game.isLevelComplete || game.isLevelFailed)
        {
            return;
        }

        var incompleteShapes = _shapeEntities.AsEnumerable()
            .Where(s => !s.isDestroyed && !CompleteShapeSystem.IsComplete(game, s)).ToList();
        if (incompleteShapes.Count == 0)
        {
            return;
        }

        foreach (var shape in incompleteShapes)
        {
            foreach (FoldDirection direction in Enum.GetValues(typeof(FoldDirection)))
            {
                if (FoldShapeSystem.HasRoom(game, _shapeEntities, shape, FoldShapeSystem.Fold(shape.shape.Tiles, direction, out _)))
                {
                    return;
                }
            }
        }

        game.isLevelFailed = true;
        game.CreateGameCanvasView(ViewAsset);
    }
}
