/*
 * Contract an ad backend fulfils to show banners, interstitials and rewarded videos, reporting
 * outcomes through callbacks.
 */
using System;

public interface IAdProvider
{
    void ShowBanner();
    void DestroyBanner();
    void ShowInterstitial(string trigger, Action<bool> onComplete);
    void ShowRewardedVideo(string trigger, Action<bool> onRewardedVideo, Action onRewardedVideoFailed);
    void OnApplicationPause(bool pauseStatus);
}
