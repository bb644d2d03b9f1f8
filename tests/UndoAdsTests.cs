// Undo with its saved count and rewarded-video refill, the no-ads popup, the banner's ads-disabled flag.
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

public class UndoAdsTests
{
    const string Hud = "GameSceneRoot/GameCanvas/Hud/";
    const string UndoButton = Hud + "UndoMove/UndoButton";

    /// <summary>
    /// Sets the saved highest level to 2 before pressing Play and waits two frames for the level to
    /// load; the caller disposes the host.
    /// </summary>
    static GameHost OnLevel3()
    {
        var host = GameHost.StartedWithConsent();
        SavegameService.Instance.HighestLevel = 2;
        host.Click("PlayButton");
        host.Frames(2);
        return host;
    }

    static string CountText(GameHost host) => host.Find(UndoButton + "/CountSign/Count").GetComponent<TextMeshProUGUI>().text;

    // Swipes the shapes until one folds; returns it with its tiles from before the fold.
    static (GameEntity shape, HashSet<Vector2Int> tiles) Fold(GameHost host)
    {
        var game = host.Contexts.game;
        // This is the baseline step count: a swipe that folds adds a level step, and one that
        // cannot fold leaves the count unchanged.
        var steps = game.levelSteps.Value.Count;
        // Tries shapes in group order, each in the order up, right, down, left, and the first fold
        // wins.
        foreach (var shape in game.GetGroup(GameMatcher.AllOf(GameMatcher.Shape, GameMatcher.View)).GetEntities())
            foreach (var direction in new[] { Vector2.up, Vector2.right, Vector2.down, Vector2.left })
            {
                // Copies the tiles before the swipe, so the returned set keeps the pre-fold
                // positions after shape.Tiles changes.
                var tiles = new HashSet<Vector2Int>(shape.shape.Tiles);
                PlayerLoop.Swipe(((Component)shape.view.Value).gameObject, direction * 100);
                // Thirty frames let a fold finish before the step count is compared.
                host.Frames(30);
                if (game.levelSteps.Value.Count > steps) return (shape, tiles);
            }
        throw new InvalidOperationException("no shape folds");
    }

    [Fact]
    public void UndoUnfoldsTheLastFoldAndAtZeroAVideoRefillsTheSavedCount()
    {
        string folder;
        using (var host = OnLevel3())
        {
            folder = host.DataFolder;
            var app = host.Contexts.app;
            // Two folds, so that one step is left after the undo.
            Fold(host);
            var (shape, tiles) = Fold(host);
            host.Click(UndoButton);
            Assert.True(tiles.SetEquals(shape.shape.Tiles));
            // Trace: the count starts at 3 and this undo leaves 2, both on the button and in the
            // save.
            Assert.Equal("2", CountText(host));
            Assert.Equal(2, SavegameService.Instance.UndoCount);

            // This undo takes the count to 1 and the first fold back; one more fold and undo bring
            // it to 0, which the button shows as "+" with the video icon.
            host.Click(UndoButton);
            Fold(host);
            host.Click(UndoButton);
            Assert.Equal("+", CountText(host));
            Assert.Equal("UndoVideo", host.Find(UndoButton + "/Icon").GetComponent<UnityEngine.UI.Image>().sprite.name);

            Fold(host);
            // At zero the press starts a rewarded video instead of undoing, which is why the last
            // fold still counts as one step at the end.
            host.Click(UndoButton);
            Assert.True(app.isShowingAd);
            var session = app.sessionStart.Value;
            // A pause and resume while the ad shows must leave sessionStart as it was.
            PlayerLoop.Pause(true);
            host.Frames(1);
            PlayerLoop.Pause(false);
            host.Frames(1);
            Assert.Equal(session, app.sessionStart.Value);

            host.Click(UndoButton);
            host.Frames(1);
            // The popup's Continue button closes it, after which the ad flag is cleared and the
            // count is refilled to 3.
            host.Click(host.Find("GameSceneRoot/GameCanvas/NoAdsAvailablePopUp/ContinueButton"));
            host.Frames(60);
            Assert.Null(GameObject.Find("GameSceneRoot/GameCanvas/NoAdsAvailablePopUp"));
            Assert.False(app.isShowingAd);
            Assert.Equal("3", CountText(host));
            Assert.Equal(1, host.Contexts.game.levelSteps.Value.Count);
        }

        // A new host on the same folder reads 3 back, which shows the refill was saved.
        using (var host = new GameHost(folder))
        {
            host.Frames(60);
            Assert.Equal(3, host.Contexts.game.undoCount.Value);
        }
    }

    [Fact]
    public void UndoNeedsAStepAndTheCountStopsAtZero()
    {
        using var host = OnLevel3();
        var game = host.Contexts.game;
        // An undo request with no level steps changes nothing, and the count stays at 3.
        host.Contexts.input.CreateEntity().isUndo = true;
        host.Frames(1);
        Assert.Equal(3, game.undoCount.Value);

        var (shape, tiles) = Fold(host);
        // With the count forced to 0, a direct undo entity still reverts the fold and empties
        // levelSteps, but the count stays at 0 instead of going below it.
        game.ReplaceUndoCount(0);
        host.Contexts.input.CreateEntity().isUndo = true;
        host.Frames(1);
        Assert.True(tiles.SetEquals(shape.shape.Tiles));
        Assert.Empty(game.levelSteps.Value);
        Assert.Equal(0, game.undoCount.Value);
    }

    [Fact]
    public void ASavedAdsDisabledFlagHidesTheBannerAndTheSavedInterstitialCountLoads()
    {
        // A unique temp folder makes the written prefs file the only saved data the host reads.
        var folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "playerprefs.json"),
            "{ \"GameKit.Gdpr.Consent\": 2, \"GameKit.Ads.AreAdsDisabled\": 1, \"GameKit.Ads.InterstitialsSeen\": 7 }");
        using var host = new GameHost(folder);
        host.Frames(60);
        // The pause button shows that the HUD loaded, so the missing banner is down to the saved
        // ads-disabled flag.
        Assert.NotNull(GameObject.Find(Hud + "PauseButton"));
        Assert.Null(GameObject.Find(Hud + "Banner"));
        Assert.Equal(7, host.Contexts.app.interstitialsSeen.Value);

        host.Contexts.app.areAdsDisabled = false;
        host.Frames(1);
        Assert.NotNull(GameObject.Find(Hud + "Banner"));
        // The default of 1 makes this check fail if the cleared flag was never written back.
        Assert.Equal(0, PlayerPrefs.GetInt("GameKit.Ads.AreAdsDisabled", 1));
    }
}
