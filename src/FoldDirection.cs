/// <summary>
/// Fold directions where opposites share a magnitude with a flipped sign, such as Left -1 and Right
/// 1.
/// </summary>
public enum FoldDirection
{
    Down = -2,
    Left = -1,
    Right = 1,
    Up = 2
}
