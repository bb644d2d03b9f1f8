// The start (splash, consent, scenes, main menu), pause, theme and safe area, from the app scene.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstRunAsksForConsentAndASecondRunGoesStraightToTheMenu()
    {
        // Holds the first host's data folder; the second host is built on it, so it reads the
        // consent and state that the first run saved.
        string folder;
        using (var host = new GameHost())
        {
            folder = host.DataFolder;
            // Two frames let the app scene put up the splash and the consent popup before anything
            // is checked.
            host.Frames(2);
            Assert.NotNull(GameObject.Find("AppCanvas/SplashScreen"));
            // The link's middle on the stand-in's one line of 18 px glyphs; the text's centre has no link.
            var text = host.Find("AppCanvas/GdprPopup/Text");
            // The single & runs both clicks even if the first returns false, and only one URL is
            // expected afterwards, so the centre click must open nothing.
            Assert.True(PlayerLoop.Click(text) & PlayerLoop.Click(text, new Vector2(1602, 0)));
            Assert.Equal(new[] { "https://privacy.example" }, Application.OpenedURLs);
            host.Click("AppCanvas/GdprPopup/OptInButton");
            Assert.Equal(GdprConsent.OptIn, host.Contexts.app.gdpr.Value);
            Assert.Null(GameObject.Find("GameSceneRoot"));
            // Sixty frames give the splash time to end and the game scene time to load, after
            // which the app scene root is gone.
            host.Frames(60);
            Assert.True(host.Contexts.app.isAppInitialized);
            Assert.NotNull(GameObject.Find("GameSceneRoot/GameCanvas/MainMenu"));
            Assert.Null(GameObject.Find("AppCanvas/SplashScreen"));
            Assert.Null(GameObject.Find("AppSceneRoot"));
        }

        // The same folder with a fresh host: the saved opt-in means the popup never appears and
        // the menu comes straight up.
        using (var host = new GameHost(folder))
        {
            host.Frames(60);
            Assert.Null(GameObject.Find("AppCanvas/GdprPopup"));
            Assert.NotNull(GameObject.Find("GameSceneRoot/GameCanvas/MainMenu"));
        }
    }

    [Fact]
    public void PauseShowsTheMainMenuAndPlayResumes()
    {
        using var host = GameHost.StartedWithConsent();
        host.Click("PlayButton");
        host.Frames(2);
        Assert.Null(GameObject.Find("GameSceneRoot/GameCanvas/MainMenu"));
        // The HUD pause button sets game.isPause and brings the menu back, and the menu's
        // PlayButton then clears the flag.
        host.Click("GameSceneRoot/GameCanvas/Hud/PauseButton");
        host.Frames(2);
        Assert.True(host.Contexts.game.isPause);
        host.Click("PlayButton");
        host.Frames(2);
        Assert.False(host.Contexts.game.isPause);
        Assert.Null(GameObject.Find("GameSceneRoot/GameCanvas/MainMenu"));
        // currentLevel is still 0, so resuming continues the same level rather than advancing.
        Assert.Equal(0, host.Contexts.game.currentLevel.Value);
    }

    [Fact]
    public void TheDefaultThemeColoursTheCameraAndTheUiKit()
    {
        using var host = new GameHost();
        host.Frames(2);
        // The theme sits in the config context, and its colours must reach both Camera.main and
        // the opt-in button's image.
        var theme = host.Contexts.config.theme;
        Assert.Equal("Default", theme.Id);
        Assert.Equal(theme.CameraBackgroundColor, Camera.main.backgroundColor);
        Assert.Equal(theme.Button.UpColor, host.Find("AppCanvas/GdprPopup/OptInButton").GetComponent<UiButton>().Image.Color);
    }

    [Fact]
    public void TheSafeAreaReachesTheCanvasAndTheCamera()
    {
        // A 60 px left inset widens the canvas reference too.
        Screen.safeArea = new Rect(60, 100, 1000, 1720);
        // The safe area is set before the host exists, so the first frames pick it up.
        using var host = new GameHost();
        host.Frames(2);
        Assert.Equal(100, host.Contexts.app.safeArea.Top);
        var reference = host.Find("AppCanvas").GetComponent<CanvasScaler>().referenceResolution;
        Assert.Equal(1160, reference.x, 1);
        Assert.Equal(2120, reference.y, 1);
        Assert.Equal(110.4f, host.Find("AppCanvas/Top").GetComponent<LayoutElement>().preferredHeight, 1);
        // The base size 8 is scaled by 1920 over the 1720 px safe height, giving about 8.93.
        Assert.Equal(8 * 1920 / 1720f, Camera.main.orthographicSize, 2);

        // A destroyed safe-area component takes its listener with it.
        var listeners = host.Contexts.app.GetGroup(AppMatcher.AnySafeAreaListener);
        // The count is taken first, so a drop of exactly one shows that only the destroyed
        // component's listener left the group.
        var count = listeners.count;
        Object.Destroy(host.Find("AppCanvas").GetComponent<SafeAreaCanvas>());
        // Object.Destroy takes effect at the end of the frame, so one frame must pass before
        // recounting.
        host.Frames(1);
        Assert.Equal(count - 1, listeners.count);
    }
}
