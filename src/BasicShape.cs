/*
 * Holds a shape's spawn weight, its maximum fold count and the starting cell positions given at
 * construction.
 */
using UnityEngine;

public class BasicShape {
    public int MaxFolds { get; }
    public Vector2Int[] StartPositions { get; }
    public float Weight { get; }

    public BasicShape(float weight, int maxFolds, params Vector2Int[] startPositions) {
        MaxFolds = maxFolds;
        Weight = weight;
        StartPositions = startPositions;
    }
}
