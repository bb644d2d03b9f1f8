// Sessions and tracking, Firebase and Facebook after the consent decision, messaging, beat and pattern counters.
using System;
using System.IO;
using System.Linq;
using Entitas;
using Facebook.Unity;
using Firebase.Messaging;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the service layer by capturing console output, where each tracker, Firebase, Facebook,
/// Tenjin and analytics call prints a line, and by reading the app and audio contexts. The class
/// listens for down beats and pattern beats itself, counting them in two fields. StartedWith writes
/// the consent decision into a new folder's playerprefs.json so the host starts with it already
/// made and no popup is clicked.
/// </summary>
public class ServicesTests : IAnyDownBeatListener, IAnyBeatPatternListener
{
    /// <summary>
    /// Fresh for each test, as xUnit builds a new instance per test.
    /// </summary>
    int _downBeats, _patternBeats;
    void IAnyDownBeatListener.OnAnyDownBeat(AudioEntity entity) => _downBeats++;
    void IAnyBeatPatternListener.OnAnyBeatPattern(AudioEntity entity) => _patternBeats++;

    static string Printed(Action run)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { run(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    static GameHost StartedWith(GdprConsent consent)
    {
        var folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // Stores the consent as its enum's integer under GameKit.Gdpr.Consent, in the file
        // GameHost points PlayerPrefs.FilePath at.
        File.WriteAllText(Path.Combine(folder, "playerprefs.json"), "{ \"GameKit.Gdpr.Consent\": " + (int)consent + " }");
        var host = new GameHost(folder);
        host.Frames(60);
        return host;
    }

    [Fact]
    public void ConsentStartsTheSessionReachesTheTrackersAndPauseEndsIt()
    {
        GameHost host = null;
        // The host is assigned inside the lambda so start-up output is captured; the using block
        // then disposes it.
        var start = Printed(() => host = GameHost.StartedWithConsent());
        using (host)
        {
            Assert.Contains("DebugTracker: SetGdprConsent - consent: True", start);
            Assert.Contains("Firebase: SetAnalyticsCollectionEnabled true", start);
            Assert.Contains("Tenjin: OptIn", start);
            // Consent must reach the trackers before the session start is tracked.
            Assert.True(start.IndexOf("SetGdprConsent") < start.IndexOf("TrackSessionStart"));
            foreach (var line in new[] { "Firebase: LogEvent session_start", "Facebook: LogAppEvent session_start", "Tenjin: Connect", "Analytics: session_start" })
                Assert.Contains(line, start);

            // Moving the session start back 90.9 seconds, then pausing and resuming a frame each,
            // ends the session with duration 90, so the fraction is truncated, and tracks a new
            // session starting within 5 seconds.
            host.Contexts.app.ReplaceSessionStart(DateTime.UtcNow.AddSeconds(-90.9));
            var pause = Printed(() => { PlayerLoop.Pause(true); host.Frames(1); PlayerLoop.Pause(false); host.Frames(1); });
            Assert.Contains("Firebase: LogEvent session_end {duration=90}", pause);
            Assert.Contains("Facebook: LogAppEvent session_end {duration=90}", pause);
            Assert.Contains("Analytics: session_end {duration: 90}", pause);
            Assert.True(pause.IndexOf("session_end") < pause.LastIndexOf("TrackSessionStart"));
            Assert.True((DateTime.UtcNow - host.Contexts.app.sessionStart.Value).TotalSeconds < 5);
        }
    }

    [Fact]
    public void LevelCompleteAndRestartAreTrackedOnTheTrackers()
    {
        using var host = GameHost.StartedWithConsent();
        host.Click("PlayButton");
        host.Frames(2);
        var game = host.Contexts.game;
        var complete = Printed(() =>
        {
            // Completes the level by adding to each shape the hint tiles of its colour, then one
            // frame for completion to be tracked.
            foreach (var shape in game.GetGroup(GameMatcher.Shape).GetEntities())
                shape.ReplaceShape(new(shape.shape.Tiles.Union(game.levelShapeEntity.hint.Value[shape.shapeColor.Value])));
            host.Frames(1);
        });
        Assert.Contains("DebugTracker: TrackLevelComplete : 0", complete);
        Assert.Contains("Firebase: LogEvent level_complete {level=0}", complete);
        Assert.Contains("Facebook: LogAppEvent level_complete {level=0}", complete);

        var retry = Printed(() => { host.Contexts.input.CreateEntity().AddStartLevel(0, true); host.Frames(1); });
        Assert.Contains("Firebase: LogEvent retry_level {level=0}", retry);
        Assert.Contains("Facebook: LogAppEvent retry_level {level=0}", retry);
    }

    [Theory]
    [InlineData(GdprConsent.OptIn, true)]
    [InlineData(GdprConsent.OptOut, false)]
    public void FirebaseAndFacebookStartAfterTheConsentDecisionAndClearTheirPendingEntities(GdprConsent consent, bool facebook)
    {
        // FB.IsInitialized is static and may still be true from an earlier host, so it is reset by
        // reflection before this run.
        typeof(FB).GetProperty(nameof(FB.IsInitialized)).SetValue(null, false);
        GameHost host = null;
        var printed = Printed(() => host = StartedWith(consent));
        using (host)
        {
            Assert.Contains("Firebase: CheckAndFixDependencies", printed);
            // Firebase checks dependencies for either decision while Facebook initializes only
            // after OptIn; in both cases no pending initialization entity remains and a session
            // starts.
            Assert.Equal(facebook, printed.Contains("Facebook: Init"));
            Assert.Equal(facebook, FB.IsInitialized);
            Assert.Empty(host.Contexts.app.GetGroup(AppMatcher.PendingInitialization).GetEntities());
            Assert.True(host.Contexts.app.areAllServicesInitialized);
            Assert.True(host.Contexts.app.hasSessionStart);
        }
    }

    [Fact]
    public void MessagingTokenAndMessagesReachTheAppContextAndMessagesAreCleanedUp()
    {
        using var host = GameHost.StartedWithConsent();
        var app = host.Contexts.app;
        Assert.True(app.hasFirebaseMessagingToken);
        var messages = app.GetGroup(AppMatcher.FirebaseMessagingMessage);
        var seen = 0;
        // Counts message entities as they are added, since they are gone again after a frame.
        messages.OnEntityAdded += (g, e, i, c) => seen++;
        FirebaseMessaging.RaiseToken("token-2");
        FirebaseMessaging.RaiseMessage(new FirebaseMessage { MessageId = "m1" });
        host.Frames(1);
        Assert.Equal("token-2", app.firebaseMessagingToken.Value);
        Assert.Equal(1, seen);
        // The new token replaces the old one, and the single message entity has already been
        // removed.
        Assert.Equal(0, messages.count);
    }

    [Fact]
    public void BeatAndPatternCountersRaiseBeatsAsTheAudioClockRuns()
    {
        using var host = GameHost.StartedWithConsent();
        var audio = host.Contexts.audio;
        var clip = Resources.Load<AudioClip>("Audio/Click");
        // A 120 bpm down-beat counter and a quarter-beat pattern counter on the same clip, each on
        // its own audio entity.
        var beat = ScriptableObject.CreateInstance<BeatCounter>();
        beat.AudioClip = clip;
        beat.Bpm = 120;
        beat.BeatType = BeatType.DownBeat;
        beat.Initialize(host.Contexts);
        audio.CreateEntity().AddBeatCounter(beat);
        var pattern = ScriptableObject.CreateInstance<PatternCounter>();
        pattern.AudioClip = clip;
        pattern.BeatValues = new[] { BeatValue.QuarterBeat };
        pattern.Initialize(host.Contexts);
        audio.CreateEntity().AddPatternCounter(pattern);
        var listener = audio.CreateEntity();
        listener.AddAnyDownBeatListener(this);
        listener.AddAnyBeatPatternListener(this);
        host.Frames(60);
        Assert.Equal(2, _downBeats);
        Assert.Equal(2, _patternBeats);
    }

    [Theory]
    [InlineData(false, 0.125f, 0.625f)]
    [InlineData(true, 0.375f, 0.875f)]
    public void ABeatFiresOncePerPeriodFromTheBpmAfterItsOffset(bool negativeOffset, float first, float second)
    {
        var beat = ScriptableObject.CreateInstance<BeatCounter>();
        beat.AudioClip = Resources.Load<AudioClip>("Audio/Click");
        beat.BeatOffset = BeatValue.SixteenthBeat;
        beat.NegativeBeatOffset = negativeOffset;
        // Initialized with no contexts, as only CheckBeat is called here.
        beat.Initialize(null);
        var start = (float)AudioSettings.dspTime;
        // Checks fall 0.01 around each expected beat: it fires just after the first, not again
        // 0.01 later, and not before the second. In both rows beats are 0.5 apart, and the
        // negative offset moves the first from 0.125 to 0.375, that is 0.5 - 0.125.
        var fired = new[] { first - 0.01f, first + 0.01f, first + 0.02f, second - 0.01f, second + 0.01f }.Select(t => beat.CheckBeat(start + t));
        Assert.Equal(new[] { false, true, false, false, true }, fired.ToArray());
    }
}
