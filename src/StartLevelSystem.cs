using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

/// <summary>
/// Replaces the running level with the requested one, built from its level texture: start colours
/// give the shapes, solve colours their hints and every non-empty pixel a level cell.
/// </summary>
public sealed class StartLevelSystem : ReactiveSystem<InputEntity>
{
    private readonly Contexts _contexts;
    private readonly IGroup<GameEntity> _shapeEntities;
    private readonly List<GameEntity> _shapeEntityBuffer = new List<GameEntity>();

    private static TrackingService TrackingService => TrackingService.Instance;

    public StartLevelSystem(Contexts contexts) : base(contexts.input)
    {
        _contexts = contexts;
        _shapeEntities = _contexts.game.GetGroup(GameMatcher.Shape);
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.StartLevel);
    }

    protected override bool Filter(InputEntity entity)
    {
        return entity.hasStartLevel;
    }

    /// <summary>
    /// Only the last request of a frame is played; the requests live until cleanup so the start
    /// level listeners still hear of them.
    /// </summary>
    protected override void Execute(List<InputEntity> entities)
    {
        var startLevel = entities[entities.Count - 1].startLevel;
        foreach (var e in entities)
        {
            e.isDestroyedInput = true;
        }

        _contexts.game.ReplaceCurrentLevel(startLevel.Value);
        _contexts.game.isLevelComplete = false;
        _contexts.game.isLevelFailed = false;
        _contexts.game.isPause = false;
        _contexts.game.ReplaceLevelSteps(new Stack<LevelStep>());
        CleanUpPreviousLevel();

        if (startLevel.IsRestart)
        {
            TrackingService.TrackRetryLevel(startLevel.Value);
        }

        // Levels outside the config, like the generator's play-test level, are built by whoever
        // requested them.
        var levelTextures = _contexts.config.level.LevelTextures;
        if (startLevel.Value < 0 || startLevel.Value >= levelTextures.Length)
        {
            return;
        }

        var shapeColors = _contexts.config.level.ShapeColors;
        var levelSprite = levelTextures[startLevel.Value];
        var positions = GetLevelTiles(out var shapes, levelSprite, shapeColors.Select(x => x.Start).ToArray());
        GetLevelTiles(out var solvedShapes, levelSprite, shapeColors.Select(x => x.Solve).ToArray());

        var levelEntity = _contexts.game.CreateEntity();
        levelEntity.AddLevelShape(positions);
        levelEntity.AddAsset("LevelView");
        levelEntity.AddHint(solvedShapes);

        foreach (var shape in shapes)
        {
            var shapeEntity = _contexts.game.CreateEntity();
            shapeEntity.AddShape(shape.Value);
            shapeEntity.AddShapeColor(shape.Key);
            shapeEntity.AddAsset("ShapeView");
        }
    }

    private void CleanUpPreviousLevel()
    {
        if (_contexts.game.hasLevelShape)
        {
            _contexts.game.levelShapeEntity.isDestroyed = true;
            _contexts.game.levelShapeEntity.RemoveLevelShape();
        }

        _shapeEntities.GetEntities(_shapeEntityBuffer);
        foreach (var shapeEntity in _shapeEntityBuffer)
        {
            shapeEntity.isDestroyed = true;
        }
    }

    /// <summary>
    /// Reads the sprite's part of its texture; positions are relative to the sprite's corner.
    /// </summary>
    private HashSet<Vector2Int> GetLevelTiles(out Dictionary<int, HashSet<Vector2Int>> shapes, Sprite levelSprite,
        Color[] shapeColors)
    {
        var positions = new HashSet<Vector2Int>();
        shapes = new Dictionary<int, HashSet<Vector2Int>>();

        var emptyColor = _contexts.config.level.EmptyColor;
        var rect = levelSprite.rect;
        for (int i = 0; i < (int) rect.width; i++)
        {
            for (int k = 0; k < (int) rect.height; k++)
            {
                var pixelColor = levelSprite.texture.GetPixel((int) rect.x + i, (int) rect.y + k);
                if (!AreEqual(pixelColor, emptyColor))
                {
                    positions.Add(new Vector2Int(i, k));
                }

                var colorIndex = Array.FindIndex(shapeColors, c => AreEqual(c, pixelColor));
                if (colorIndex >= 0)
                {
                    if (!shapes.ContainsKey(colorIndex))
                    {
                        shapes.Add(colorIndex, new HashSet<Vector2Int>());
                    }

                    shapes[colorIndex].Add(new Vector2Int(i, k));
                }
            }
        }

        return positions;
    }

    /// <summary>
    /// Compares RGB only, each within 0.1, as the level generator does.
    /// </summary>
    private bool AreEqual(Color colorA, Color colorB)
    {
        return Math.Abs(colorA.r - colorB.r) < 0.1f && Math.Abs(colorA.g - colorB.g) < 0.1f &&
               Math.Abs(colorA.b - colorB.b) < 0.1f;
    }
}
