/// <summary>
/// Analytics event name constants in lower snake case, for cross-promotion, interstitial and
/// rewarded video show, click and fail, and session start and end. Because they are const, their
/// strings are compiled into each caller, so changing one needs those callers rebuilt.
/// </summary>
public static class TrackingEvents
{
    public const string Xpromo = "xpromo";
    public const string INTERSTITIAL_SHOW = "interstitial_show";
    public const string INTERSTITIAL_CLICK = "interstitial_click";
    public const string INTERSTITIAL_FAIL = "interstitial_fail";
    public const string REWARDED_VIDEO_SHOW = "rewarded_video_show";
    public const string REWARDED_VIDEO_CLICK = "rewarded_video_click";
    public const string REWARDED_VIDEO_FAIL = "rewarded_video_fail";
    public const string SESSION_START = "session_start";
    public const string SESSION_END = "session_end";
    public const string DURATION = "duration";
}
