/// <summary>
/// Chooses whether the ad banner sits at the top or bottom of the screen.
/// </summary>
public enum BannerPosition
{
    Top,
    Bottom
}
