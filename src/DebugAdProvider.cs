/*
 * Simulates ads without an ad network. Each show request is logged and tracked, and one second
 * later the completion callback fires with success. A rewarded video also marks itself unavailable
 * in the shared app context and becomes available again three seconds later. Banner and pause
 * calls only log.
 */
using System;
using DesperateDevs.Logging;
using DG.Tweening;

public class DebugAdProvider : IAdProvider
{
    readonly Contexts _contexts;
    readonly Logger _logger = fabl.GetLogger(typeof(DebugAdProvider).FullName);

    public TrackingService TrackingService
    {
        get { return TrackingService.Instance; }
    }

    public DebugAdProvider(Contexts contexts)
    {
        _contexts = contexts;
        // The app starts with a rewarded video marked available.
        _contexts.app.isRewardedVideoAvailable = true;
    }

    public void ShowInterstitial(string trigger, Action<bool> onComplete)
    {
        _logger.Debug("ShowInterstitial " + trigger);
        TrackingService.TrackInterstitialShow(trigger);
        // The trailing true makes the tween ignore Unity's time scale, so the delay still elapses
        // while timeScale is 0.
        DOVirtual.DelayedCall(1f, () =>
        {
            if (onComplete != null)
            {
                onComplete(true);
            }
        }, true).Play();
    }

    public void ShowRewardedVideo(string trigger, Action<bool> onRewardedVideo, Action onRewardedVideoFailed)
    {
        _logger.Debug("ShowRewardedVideo " + trigger);
        TrackingService.TrackRewardedVideoShow(trigger);
        DOVirtual.DelayedCall(1f, () =>
        {
            if (onRewardedVideo != null)
            {
                onRewardedVideo(true);
            }
        }, true).Play();
        // Availability drops right after the request, before the reward callback at one second,
        // and comes back at three seconds. A second request in between sees the flag off.
        _contexts.app.isRewardedVideoAvailable = false;
        DOVirtual.DelayedCall(3f, () =>
        {
            _contexts.app.isRewardedVideoAvailable = true;
        }, true).Play();
    }

    public void OnApplicationPause(bool pauseStatus)
    {
        _logger.Debug("OnApplicationPause: " + pauseStatus);
    }

    public void ShowBanner()
    {
        _logger.Debug("ShowBanner");
    }

    public void DestroyBanner()
    {
        _logger.Debug("DestroyBanner");
    }
}
