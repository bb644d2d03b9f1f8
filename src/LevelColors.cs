using UnityEngine;

/// <summary>
/// Colour pair of one shape in a level texture: Start marks its starting tiles, Solve the tiles
/// it must cover.
/// </summary>
[System.Serializable]
public class LevelColors
{
    public Color Start;
    public Color Solve;
}
