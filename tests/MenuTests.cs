// The level selector, the settings screen with its privacy popups, audio, haptics, xpromo and the modal stack.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the app scene's menus after the consent flow: the level selector, the settings screen
/// with its sound, vibration and privacy popups, button sounds and music, haptics, the xpromo entry
/// and the modal stack. Screens are opened by clicking named buttons and then running enough frames
/// for them to appear or close. Two tests start a second host on the first one's data folder to
/// check what a new run reads back, and console output is captured to find the haptics and
/// analytics lines.
/// </summary>
public class MenuTests
{
    const string Canvas = "GameSceneRoot/GameCanvas/";

    /// <summary>
    /// Redirects Console.Out while the action runs and restores it in finally, so an action that
    /// throws still leaves later output going to the console.
    /// </summary>
    static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Ten frames let the selector appear before its content is looked up.
    /// </summary>
    static Transform OpenLevels(GameHost host)
    {
        host.Click("LevelsButton");
        host.Frames(10);
        return host.Find(Canvas + "LevelSelector/Levels/Content").transform;
    }

    static UiSwitch Switch(GameHost host, string path) => host.Find(Canvas + path).GetComponent<UiSwitch>();

    [Fact]
    public void TheLevelSelectorStarsPassedLevelsBlinksTheHighestAndStartsOnlyUnlockedOnes()
    {
        using var host = GameHost.StartedWithConsent();
        // Set before the selector opens, so it is built with level 1 as the highest: level 0
        // starred, level 1 enlarged, level 2 not yet playable.
        SavegameService.Instance.HighestLevel = 1;
        var items = OpenLevels(host);
        Assert.Equal(host.Contexts.config.level.LevelTextures.Length, items.childCount);
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => items.GetChild(i).Find("Star").gameObject.activeSelf));
        Assert.Equal(Vector3.one, items.GetChild(0).localScale);
        Assert.True(items.GetChild(1).localScale.x > 1.01f);

        // A level past the highest starts nothing, so no current level appears.
        host.Click(items.GetChild(2).gameObject);
        host.Frames(2);
        Assert.False(host.Contexts.game.hasCurrentLevel);

        host.Click(items.GetChild(1).gameObject);
        // An unlocked level starts within 30 frames, closing the selector and emptying the modal
        // stack.
        host.Frames(30);
        Assert.Equal(1, host.Contexts.game.currentLevel.Value);
        Assert.Null(GameObject.Find(Canvas + "LevelSelector"));
        Assert.Empty(host.Contexts.app.modalStack.Value);
    }

    [Fact]
    public void SoundAndVibrationSwitchesAreSavedForTheNextRun()
    {
        string folder;
        using (var host = GameHost.StartedWithConsent())
        {
            folder = host.DataFolder;
            host.Click("SettingsButton");
            host.Frames(20);
            host.Click("SoundSwitch");
            host.Click("VibrationSwitch");
            Assert.True(host.Contexts.audio.isMuted);
            Assert.False(host.Contexts.app.isVibrationEnabled);
            host.Click("CloseButton");
            host.Frames(30);
            Assert.Null(GameObject.Find(Canvas + "SettingsScreen"));
        }

        // The next run reads both settings back before any click, and the switches open showing
        // them off.
        using (var host = GameHost.StartedWithConsent(folder))
        {
            Assert.True(host.Contexts.audio.audioSource.Value.mute);
            Assert.False(host.Contexts.app.isVibrationEnabled);
            host.Click("SettingsButton");
            Assert.False(Switch(host, "SettingsScreen/SoundSwitch").IsToggled);
            Assert.False(Switch(host, "SettingsScreen/VibrationSwitch").IsToggled);
        }
    }

    static void OpenPrivacy(GameHost host)
    {
        // Settings is clicked only when its screen is not shown, so this works both from the menu
        // and from an open settings screen.
        if (GameObject.Find(Canvas + "SettingsScreen") == null) host.Click("SettingsButton");
        host.Click("PrivacyButton");
        host.Frames(20);
    }

    [Fact]
    public void PrivacyOptOutIsConfirmedSavedAndAsksForARestartWhileOptInIsStoredAtOnce()
    {
        string folder;
        using (var host = GameHost.StartedWithConsent())
        {
            folder = host.DataFolder;
            OpenPrivacy(host);
            // Delete opens exactly one link, a mailto, and Cancel closes the popup.
            host.Click("DeleteButton");
            Assert.StartsWith("mailto:", Application.OpenedURLs.Single());
            host.Click("CancelButton");
            host.Frames(2);
            Assert.Null(GameObject.Find(Canvas + "GdprOptOutPopup"));

            OpenPrivacy(host);
            // Saving without touching the switch closes the popup and asks for no restart.
            host.Click("SaveButton");
            host.Frames(2);
            Assert.Null(GameObject.Find(Canvas + "GdprOptOutPopup"));
            Assert.Null(GameObject.Find(Canvas + "GdprRestartGame"));

            OpenPrivacy(host);
            // While opted in the switch starts on; turning it off and saving only opens a
            // confirmation, with consent still OptIn until Confirm stores OptOut and shows the
            // restart prompt.
            Assert.True(Switch(host, "GdprOptOutPopup/ShareDataSwitch").IsToggled);
            host.Click("ShareDataSwitch");
            host.Click("SaveButton");
            host.Frames(20);
            Assert.Equal(GdprConsent.OptIn, host.Contexts.app.gdpr.Value);
            host.Click("ConfirmButton");
            host.Frames(20);
            Assert.Equal(GdprConsent.OptOut, host.Contexts.app.gdpr.Value);
            Assert.NotNull(GameObject.Find(Canvas + "GdprRestartGame"));
            Assert.Null(GameObject.Find(Canvas + "GdprOptOutConfirmationScreen"));
        }

        using (var host = GameHost.StartedWithConsent(folder))
        {
            // The next run reads OptOut back; turning sharing on and saving stores OptIn with no
            // confirmation step and asks for a restart.
            Assert.Equal(GdprConsent.OptOut, host.Contexts.app.gdpr.Value);
            OpenPrivacy(host);
            Assert.False(Switch(host, "GdprOptOutPopup/ShareDataSwitch").IsToggled);
            host.Click("ShareDataSwitch");
            host.Click("SaveButton");
            host.Frames(20);
            Assert.Equal(GdprConsent.OptIn, host.Contexts.app.gdpr.Value);
            Assert.NotNull(GameObject.Find(Canvas + "GdprRestartGame"));
        }
    }

    [Fact]
    public void ButtonSoundsPlayUnlessMutedAndMusicStartsAndStops()
    {
        using var host = GameHost.StartedWithConsent();
        var audio = host.Contexts.audio;
        var source = audio.audioSource.Value;
        // Cleared so only sounds played from here on are counted.
        source.Played.Clear();
        host.Click("SettingsButton");
        host.Frames(20);
        Assert.Equal(new[] { host.Contexts.config.theme.Button.Sound }, source.Played);
        host.Click("SoundSwitch");
        host.Frames(1);
        Assert.True(source.mute);
        host.Click("PrivacyButton");
        // Once muted, the Privacy click adds no sound, so the list still holds only the one from
        // opening settings.
        Assert.Single(source.Played);

        // Music starts on the next frame with the set clip and stops a frame after RemoveMusic.
        audio.SetMusic(host.Contexts.config.audio.LevelComplete);
        host.Frames(1);
        Assert.True(source.isPlaying);
        Assert.Same(host.Contexts.config.audio.LevelComplete, source.clip);
        audio.RemoveMusic();
        host.Frames(1);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void LevelTapsVibrateOnlyWhileVibrationIsEnabled()
    {
        using var host = GameHost.StartedWithConsent();
        host.Contexts.app.isVibrationEnabled = false;
        var items = OpenLevels(host);
        Assert.DoesNotContain("Taptic", Output(() => host.Click(items.GetChild(0).gameObject)));
        host.Frames(30);
        // Pausing the running level brings back a screen with LevelsButton, which the second
        // OpenLevels needs to find.
        host.Click(Canvas + "Hud/PauseButton");
        host.Frames(2);
        host.Contexts.app.isVibrationEnabled = true;
        items = OpenLevels(host);
        Assert.Contains("Taptic feedback: Impact Light", Output(() => host.Click(items.GetChild(0).gameObject)));
    }

    [Fact]
    public void TheXpromoEntryCyclesOnVideoEndAndAClickOpensItsStoreLinkAndIsTracked()
    {
        using var host = GameHost.StartedWithConsent();
        var entries = host.Contexts.config.service.XpromoEntries;
        host.Click("SettingsButton");
        var title = host.Find(Canvas + "SettingsScreen/Xpromo/Title").GetComponent<UiLabel>();
        // Expects the entry after the one shown, wrapping round: with three entries and entry 2
        // shown, entry 0 comes next; a title matching no entry gives index -1 and so expects entry
        // 0.
        var shown = (Array.FindIndex(entries, e => e.Name == title.Text) + 1) % entries.Length;
        host.Frames(70);
        Assert.Equal(entries[shown].Name, title.Text);
        // The click opens a market link with the entry's app id and logs an xpromo analytics
        // event.
        var output = Output(() => host.Click("Xpromo"));
        Assert.Equal("market://details?id=" + entries[shown].GooglePlayAppId, Application.OpenedURLs.Single());
        Assert.Contains("Analytics: xpromo {xpromo: " + entries[shown].Name + "}", output);
    }

    [Fact]
    public void TheNewestModalIsTopAndTheOthersSuspendUntilItIsRemoved()
    {
        using var host = GameHost.StartedWithConsent();
        var game = host.Contexts.game;
        var stack = host.Contexts.app.modalStack.Value;
        var bottom = game.CreateModalGameCanvasView("LevelSelector");
        host.Frames(1);
        var middle = game.CreateModalGameCanvasView("GdprOptOutConfirmationScreen");
        var top = game.CreateModalGameCanvasView("GdprRestartGame");
        host.Frames(20);
        // The stack keeps creation order; only the newest is top, the others are suspended, and
        // the bottom view is inactive.
        Assert.Equal(new[] { bottom, middle, top }, stack);
        Assert.Equal(new[] { false, false, true }, stack.Select(e => e.isTopModal));
        Assert.Equal(new[] { true, true, false }, stack.Select(e => e.isSuspended));
        Assert.False(bottom.view.Value.gameObject.activeSelf);
        Assert.True(top.view.Value.gameObject.activeSelf);

        // Destroying the top passes top place and an active view to the next one down.
        top.isDestroyed = true;
        host.Frames(20);
        Assert.Equal(new[] { bottom, middle }, stack);
        Assert.True(middle.isTopModal && !middle.isSuspended);
        Assert.True(middle.view.Value.gameObject.activeSelf);

        var middleView = middle.view.Value.gameObject;
        middle.isDestroyed = true;
        bottom.isDestroyed = true;
        host.Frames(20);
        Assert.Empty(stack);
        // A destroyed UnityEngine.Object converts to false, which shows the middle view went with
        // its entity.
        Assert.False(middleView);
    }
}
