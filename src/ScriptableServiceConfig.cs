/*
 * Collects per-service settings as one editor-created asset: entries for the Xpromo section, an
 * iOS app id for app rating, an ad SDK key with banner placement and ad unit ids, and an
 * attribution API key. Each value is set in the Inspector under its header and is returned
 * unchanged by a read-only property of IServiceConfig.
 */
using UnityEngine;
using GameKit;

[CreateAssetMenu(menuName = "GameKit/Configs/Service Config")]
public class ScriptableServiceConfig : ScriptableObject, IServiceConfig {
    /// <summary>
    /// The property hands out this array itself, so edits to its elements reach every reader.
    /// </summary>
    [SerializeField, Header("Xpromo")]
    XpromoEntry[] _xpromoEntries;

    [Header("App Rating"), SerializeField]
    string _iosAppId;

    [SerializeField, Header("Max Ads")]
    string _maxSdkKey;

    /// <summary>
    /// If this is left unset, it holds the enum's zero value.
    /// </summary>
    [SerializeField]
    BannerPosition _bannerPosition;

    /// <summary>
    /// Ad unit ids are kept per platform: three for Android and three for iOS. The iOS fields are
    /// declared in a different order, which only changes their order in the Inspector.
    /// </summary>
    [SerializeField]
    string _androidBannerAdUnitId;

    [SerializeField]
    string _androidInterstitialAdUnitId;

    [SerializeField]
    string _androidRewardedAdUnitId;

    [SerializeField]
    string _iosInterstitialAdUnitId;

    [SerializeField]
    string _iosRewardedAdUnitId;

    [SerializeField]
    string _iosBannerAdUnitId;

    [SerializeField, Header("Tenjin")]
    string _tenjinApiKey;

    public XpromoEntry[] XpromoEntries { get { return _xpromoEntries; } }

    public string IosAppId { get { return _iosAppId; } }

    public string MaxSdkKey { get { return _maxSdkKey; } }

    public BannerPosition BannerPosition { get { return _bannerPosition; } }

    public string AndroidBannerAdUnitId { get { return _androidBannerAdUnitId; } }

    public string AndroidInterstitialAdUnitId { get { return _androidInterstitialAdUnitId; } }

    public string AndroidRewardedAdUnitId { get { return _androidRewardedAdUnitId; } }

    public string IosInterstitialAdUnitId { get { return _iosInterstitialAdUnitId; } }

    public string IosRewardedAdUnitId { get { return _iosRewardedAdUnitId; } }

    public string IosBannerAdUnitId { get { return _iosBannerAdUnitId; } }

    public string TenjinApiKey { get { return _tenjinApiKey; } }
}
