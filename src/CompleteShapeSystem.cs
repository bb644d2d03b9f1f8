using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas;

/// <summary>
/// Marks shapes that cover their hint; once all do, the level is complete and, after the complete
/// animation, the next level starts or the all-levels popup opens.
/// </summary>
public class CompleteShapeSystem : ReactiveSystem<GameEntity>
{
    const float NextLevelDelay = 3f;

    readonly Contexts _contexts;
    private readonly IGroup<GameEntity> _shapeEntities;

    private static TrackingService TrackingService => TrackingService.Instance;

    public CompleteShapeSystem(Contexts contexts) : base(contexts.game)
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
        return entity.hasShape && !entity.isDestroyed && _contexts.game.hasLevelShape;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            e.isShapeComplete = IsComplete(_contexts.game, e);
        }

        var shapes = _shapeEntities.AsEnumerable().Where(s => !s.isDestroyed).ToList();
        if (_contexts.game.isLevelComplete || shapes.Count == 0 || !shapes.All(s => s.isShapeComplete))
        {
            return;
        }

        var level = _contexts.game.currentLevel.Value;
        var levelCount = _contexts.config.level.LevelTextures.Length;
        _contexts.game.isLevelComplete = true;
        TrackingService.TrackLevelComplete(level);

        // The last level stays the highest, so it remains the one to play next.
        if (level + 1 < levelCount && level + 1 > SavegameService.Instance.HighestLevel)
        {
            SavegameService.Instance.HighestLevel = level + 1;
        }

        DOVirtual.DelayedCall(NextLevelDelay, () =>
        {
            // A level started meanwhile wins over the queued one.
            if (!_contexts.game.isLevelComplete || _contexts.game.currentLevel.Value != level)
            {
                return;
            }

            if (level + 1 < levelCount)
            {
                _contexts.input.CreateEntity().AddStartLevel(level + 1, false);
            }
            else
            {
                TrackingService.TrackAllLevelsCompleted(level);
                _contexts.game.CreateGameCanvasView("AllLevelsCompletePopup");
            }
        });
    }

    /// <summary>
    /// The hint holds the tiles a shape must reach beyond its start tiles; a shape without hint
    /// tiles is complete as it is.
    /// </summary>
    public static bool IsComplete(GameContext game, GameEntity shape)
    {
        var hint = game.levelShapeEntity.hint.Value;
        return !hint.TryGetValue(shape.shapeColor.Value, out var hintTiles) || shape.shape.Tiles.IsSupersetOf(hintTiles);
    }
}
