// Starts the game from a scene of the build list, as the host does, with its saved data in a folder
// of its own; the tests run one at a time because the engine and the contexts are shared.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameHost : IDisposable
{
    public readonly string DataFolder;
    public Contexts Contexts => Contexts.sharedInstance;

    public GameHost(string dataFolder = null, int scene = 0)
    {
        Contexts.sharedInstance = new Contexts();
        DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataFolder);
        Application.dataPath = Path.Combine(DataFolder, "Assets");
        Application.persistentDataPath = DataFolder;
        PlayerPrefs.FilePath = Path.Combine(DataFolder, "playerprefs.json");
        BuildSettings.Apply();
        SceneManager.LoadScene(scene);
        PlayerLoop.RunFrame();
    }

    // The first run's consent: the GDPR popup's button, then frames until the main menu shows.
    public static GameHost StartedWithConsent(string dataFolder = null)
    {
        var host = new GameHost(dataFolder);
        host.Frames(5);
        if (GameObject.Find("AppCanvas/GdprPopup/OptInButton") is GameObject button) host.Click(button);
        host.Frames(60);
        return host;
    }

    public void Frames(int count) => PlayerLoop.RunFrames(count);

    public GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);

    public void Click(string path) => Click(Find(path));

    public void Click(GameObject gameObject)
    {
        Assert.True(PlayerLoop.Click(gameObject), "nothing took the click on " + gameObject.name);
        PlayerLoop.RunFrame();
    }

    public void Dispose()
    {
        var exceptions = PlayerLoop.Exceptions.ToArray();
        PlayerLoop.Reset();
        Assert.Empty(exceptions);
    }
}
