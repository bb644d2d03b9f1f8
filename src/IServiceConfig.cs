/*
 * Unique config for outside services: cross-promotion entries, the iOS app id used for rating, the
 * Max SDK key with a banner position and ad unit ids, and the Tenjin key.
 */
using Entitas.CodeGeneration.Attributes;
using GameKit;

[Config]
[Unique]
[ComponentName("ServiceConfig")]
[ScriptableConfig]
public interface IServiceConfig
{
    [ConfigHeader("Xpromo")]
    XpromoEntry[] XpromoEntries { get; }

    [ConfigHeader("App Rating")]
    string IosAppId { get; }

    [ConfigHeader("Max Ads")]
    string MaxSdkKey { get; }
    BannerPosition BannerPosition { get; }
    /// <summary>
    /// Banner, interstitial and rewarded ids are kept separately for Android and iOS, so each
    /// platform needs all three filled.
    /// </summary>
    string AndroidBannerAdUnitId { get; }
    string AndroidInterstitialAdUnitId { get; }
    string AndroidRewardedAdUnitId { get; }
    string IosInterstitialAdUnitId { get; }
    string IosRewardedAdUnitId { get; }
    string IosBannerAdUnitId { get; }

    [ConfigHeader("Tenjin")]
    string TenjinApiKey { get; }
}
