/// <summary>
/// Multiplier table that the beat counters index with a BeatValue cast to int, scaling BPM.
/// </summary>
public struct BeatDecimalValues {
    
    private const float DottedBeatModifier = 1.5f;
    
    public static readonly float[] Values = {
        0, 4, 8/3f, 2, 4/3f, 1, 2/3f, 1/2f, 1/3f, 1/4f, 1/6f
    };
}
