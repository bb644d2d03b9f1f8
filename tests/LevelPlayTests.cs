// Level play from the app scene: folds, completion and progress, no more moves, the last level.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays levels in the app scene after the consent flow, swiping tiles through PlayerLoop and
/// reading shapes, steps, completion and failure from the game context. The class doubles as an
/// any-start-level listener that records each level start the game requests and whether it is a
/// restart. Long frame runs let timed transitions, such as moving on after completion or restarting
/// after a failure, finish before the checks.
/// </summary>
public class LevelPlayTests : IAnyStartLevelListener
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this list starts empty every time.
    /// </summary>
    readonly List<(int level, bool isRestart)> _starts = new List<(int, bool)>();

    void IAnyStartLevelListener.OnAnyStartLevel(InputEntity entity, int value, bool isRestart) => _starts.Add((value, isRestart));

    /// <summary>
    /// Fails if the swipe hit nothing; one frame then lets the fold be applied.
    /// </summary>
    static void Swipe(GameHost host, string tile, float x, float y)
    {
        Assert.True(PlayerLoop.Swipe(host.Find(tile), new Vector2(x, y)));
        host.Frames(1);
    }

    /// <summary>
    /// Single throws unless exactly one shape has the colour.
    /// </summary>
    static GameEntity Shape(GameHost host, int color) =>
        host.Contexts.game.GetGroup(GameMatcher.Shape).GetEntities().Single(s => s.shapeColor.Value == color);

    static HashSet<Vector2Int> Tiles(params (int x, int y)[] tiles) => new HashSet<Vector2Int>(tiles.Select(t => new Vector2Int(t.x, t.y)));

    /// <summary>
    /// A StartLevel request plus two frames is what the callers rely on for the level's shapes and
    /// views to exist.
    /// </summary>
    static GameHost Playing(int level)
    {
        var host = GameHost.StartedWithConsent();
        host.Contexts.input.CreateEntity().AddStartLevel(level, false);
        host.Frames(2);
        return host;
    }

    [Fact]
    public void PlayFoldsShapesToTheirHintsSavesProgressAndANewRunResumesThere()
    {
        string folder;
        using (var host = GameHost.StartedWithConsent())
        {
            // Kept so the second host reads back the same saved progress.
            folder = host.DataFolder;
            host.Click("PlayButton");
            host.Frames(2);
            Assert.Equal(0, host.Contexts.game.currentLevel.Value);
            Assert.Equal(Tiles((0, 0), (1, 0), (0, 1), (1, 1)), host.Contexts.game.levelShape.Tiles);
            Assert.Equal(4, host.Find("LevelView").GetComponentsInChildren<SpriteRenderer>().Length);

            // Swiping right from tile (0, 1) folds shape 0 over (1, 1), giving one recorded step
            // and a view that holds both tiles.
            Swipe(host, "Tile0,1", 100, 0);
            Assert.Equal(Tiles((0, 1), (1, 1)), Shape(host, 0).shape.Tiles);
            Assert.Equal(2, host.Find("Tile0,1").transform.parent.GetComponent<ShapeView>().Tiles.Count);
            Assert.Single(host.Contexts.game.levelSteps.Value);

            // The second fold completes the level, which saves 1 as the highest level reached; 200
            // frames later level 1 is loaded.
            Swipe(host, "Tile0,0", 100, 0);
            host.Frames(1);
            Assert.True(host.Contexts.game.isLevelComplete);
            Assert.Equal(1, SavegameService.Instance.HighestLevel);
            host.Frames(200);
            Assert.Equal(1, host.Contexts.game.currentLevel.Value);
            Assert.Equal(Tiles((0, 1)), Shape(host, 1).shape.Tiles);
        }

        using (var host = GameHost.StartedWithConsent(folder))
        {
            host.Click("PlayButton");
            host.Frames(2);
            Assert.Equal(1, host.Contexts.game.currentLevel.Value);
        }
    }

    [Fact]
    public void ALevelWithNoMoreMovesFailsShowsTheViewAndRestartsItself()
    {
        using var host = Playing(1);
        // Registered after Playing has already started level 1, so only requests from here on, the
        // restart, are recorded.
        host.Contexts.input.CreateEntity().AddAnyStartLevelListener(this);
        // Swiping up from tile (1, 0) leaves no move, which fails the level at once.
        Swipe(host, "Tile1,0", 0, 100);
        Assert.True(host.Contexts.game.isLevelFailed);
        host.Frames(1);
        Assert.NotNull(GameObject.Find("GameSceneRoot/GameCanvas/NoMoreMoves"));

        // After 170 frames the view has gone, one restart of level 1 was requested and shape 0 is
        // back on its first tile.
        host.Frames(170);
        Assert.Null(GameObject.Find("GameSceneRoot/GameCanvas/NoMoreMoves"));
        Assert.Equal(new[] { (1, true) }, _starts);
        Assert.False(host.Contexts.game.isLevelFailed);
        Assert.Equal(Tiles((1, 0)), Shape(host, 0).shape.Tiles);
    }

    [Fact]
    public void AfterTheLastLevelThePopupsContinueStartsTheFirstLevel()
    {
        using var host = Playing(2);
        // These five swipes complete level 2, and 200 frames later the popup offers Continue.
        foreach (var (tile, x, y) in new[] { ("Tile0,0", 100, 0), ("Tile0,0", 0, 100), ("Tile2,0", 100, 0), ("Tile0,2", 100, 0), ("Tile0,2", 100, 0) })
        {
            Swipe(host, tile, x, y);
        }
        host.Frames(200);
        host.Click("GameSceneRoot/GameCanvas/AllLevelsCompletePopup/ContinueButton");
        host.Frames(2);
        Assert.Null(GameObject.Find("GameSceneRoot/GameCanvas/AllLevelsCompletePopup"));
        Assert.Equal(0, host.Contexts.game.currentLevel.Value);
        Assert.False(host.Contexts.game.isLevelComplete);
    }

    [Fact]
    public void AFoldIsBlockedByAnotherShapeAndByTheEdgeOfTheGrid()
    {
        using var host = Playing(0);
        // Set so the blocked swipes can be shown to leave the tutorial step unset.
        host.Contexts.game.isTutorial = true;
        var bottom = Shape(host, 1);
        // Swiping up from (0, 0) runs into shape 0 above it, and swiping left from (0, 1) would
        // leave the grid at x = -1.
        Swipe(host, "Tile0,0", 0, 100);
        Swipe(host, "Tile0,1", -100, 0);
        host.Frames(1);
        Assert.False(Shape(host, 0).folded.Success);
        Assert.False(bottom.folded.Success);
        Assert.Equal(Tiles((0, 0)), bottom.shape.Tiles);
        Assert.Equal(Tiles((0, 1)), Shape(host, 0).shape.Tiles);
        Assert.Empty(host.Contexts.game.levelSteps.Value);
        Assert.False(host.Contexts.game.hasTutorialStep);

        // A fold that can happen moves the tutorial to step 1.
        Swipe(host, "Tile0,0", 100, 0);
        host.Frames(1);
        Assert.Equal(1, host.Contexts.game.tutorialStep.Value);
    }

    // A level built by its requester, as the generator builds its own, with its hint shown: shape 0
    // needs no fold and could still fold right, shape 1 can never reach its hint.
    [Fact]
    public void OneShapeLeftKeepsTheLevelOpenAndFailsItWhenItCannotFold()
    {
        using var host = Playing(200);
        var game = host.Contexts.game;
        // The level and its shapes are built by hand: an L of four tiles, a hint of (1, 0) for
        // colour 1, and shapes on (0, 0) and on (2, 0) with (2, 1).
        var level = game.CreateEntity();
        level.AddLevelShape(Tiles((0, 0), (1, 0), (2, 0), (2, 1)));
        level.AddHint(new Dictionary<int, HashSet<Vector2Int>> { [1] = Tiles((1, 0)) });
        level.AddAsset("LevelView");
        level.isShowHint = true;
        foreach (var (color, tiles) in new[] { (0, Tiles((0, 0))), (1, Tiles((2, 0), (2, 1))) })
        {
            var shape = game.CreateEntity();
            shape.AddShape(tiles);
            shape.AddShapeColor(color);
            shape.AddAsset("ShapeView");
        }
        host.Frames(2);
        Assert.True(Shape(host, 0).isShapeComplete);
        Assert.False(Shape(host, 1).isShapeComplete);
        Assert.False(game.isLevelComplete);
        Assert.True(game.isLevelFailed);
        var hint = host.Find("LevelView").GetComponentInChildren<HintTileView>();
        // The single hint tile sits at its grid cell with z 0.9 and takes colour 1's solve colour.
        Assert.Equal(new Vector3(1, 0, 0.9f), hint.transform.localPosition);
        Assert.Equal(host.Contexts.config.level.ShapeColors[1].Solve, hint.GetComponent<SpriteRenderer>().color);
    }
}
