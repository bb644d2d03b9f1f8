/// <summary>
/// Ways neighbouring Bezier control points are constrained: free, aligned or mirrored.
/// </summary>
public enum BezierControlPointMode
{
    Free,
    Aligned,
    Mirrored
}
