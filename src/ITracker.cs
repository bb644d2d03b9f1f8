/*
 * One analytics backend; TrackingService hands every event on to each tracker it was given.
 */
public interface ITracker
{
    void TrackCompleteAllLevels(int level);
    void TrackLevelComplete(int level);
    void TrackRetry(int level);
    void TrackSkip(int level);
    void TrackXpromo(XpromoEntry entry);
    void TrackInterstitials10();
    void TrackInterstitial25();
    void TrackInterstitials100();
    void TrackInterstitialShow(string trigger, int total);
    void TrackInterstitialClick(string trigger);
    void TrackInterstitialFail(string trigger);
    void TrackRewardedVideoShow(string trigger);
    void TrackRewardedVideoComplete(string trigger);
    void TrackRewardedVideoClick(string trigger);
    void TrackRewardedVideoFail(string trigger);
    void SetGdprConsent(bool consent);
    void TrackSessionStart();
    void TrackSessionEnd(int duration);
}
