using System;

/// <summary>
/// Shows rewarded videos through the ad provider, marking the app as showing an ad meanwhile.
/// </summary>
public class AdService
{
    public static AdService Instance;

    readonly Contexts _contexts;
    readonly IAdProvider _adProvider;

    static TrackingService TrackingService => TrackingService.Instance;

    public AdService(Contexts contexts, IAdProvider adProvider)
    {
        _contexts = contexts;
        _adProvider = adProvider;
    }

    /// <summary>
    /// Without an available video the no-ads popup opens and the failure callback runs at once.
    /// </summary>
    public void ShowRewardedVideo(string trigger, Action<bool> onRewardedVideo, Action onRewardedVideoFailed)
    {
        if (!_contexts.app.isRewardedVideoAvailable)
        {
            _contexts.game.CreateGameCanvasView("NoAdsAvailablePopUp");
            TrackingService.TrackRewardedVideoFail(trigger);
            onRewardedVideoFailed?.Invoke();
            return;
        }

        _contexts.app.isShowingAd = true;
        _adProvider.ShowRewardedVideo(trigger, success =>
        {
            _contexts.app.isShowingAd = false;
            if (success)
            {
                TrackingService.TrackRewardedVideoComplete(trigger);
            }
            onRewardedVideo?.Invoke(success);
        }, () =>
        {
            _contexts.app.isShowingAd = false;
            TrackingService.TrackRewardedVideoFail(trigger);
            onRewardedVideoFailed?.Invoke();
        });
    }
}
