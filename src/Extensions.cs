using System;
using System.Collections.Generic;
using UnityEngine;

public static class Extensions {
    /// <summary>
    /// Returns the plain mean of the points; for (0,0) and (2,1) this is (1, 0.5).
    /// </summary>
    public static Vector2 Average(this IEnumerable<Vector2Int> positions) {
        var average = Vector2.zero;
        int count = 0;

        foreach (var position in positions) {
            average += position;
            count++;
        }

        // An empty sequence throws rather than dividing by zero.
        if (count == 0) {
            throw new ArgumentOutOfRangeException();
        }

        return average / count;
    }

    public static Vector2Int ToVector2Int(this Vector2 pos) {
        // Casting truncates toward zero, so (1.7, -0.5) becomes (1, 0).
        return new Vector2Int((int) pos.x, (int) pos.y);
    }

    public static Color SetA(this Color color, float a) {
        color.a = a;
        return color;
    }

    public static Vector3 SetZ(this Vector3 vector, float z) {
        vector.z = z;
        return vector;
    }

    /// <summary>
    /// Picks an index with a chance proportional to its weight; weights 2, 1, 1 give index 0 half
    /// of the time.
    /// </summary>
    public static int GetRandomWeightedIndex(this float[] weights) {
        var sum = 0f;
        foreach (var weight in weights) {
            sum += weight;
        }

        var value = UnityEngine.Random.Range(0f, sum);
        for (var i = 0; i < weights.Length; i++) {
            value -= weights[i];
            if (value < 0f) {
                return i;
            }
        }

        // Range can return sum itself, which lands past the last bucket.
        return weights.Length - 1;
    }
}

public static class ListExtensions {
    /// <summary>
    /// Fisher-Yates shuffle in place.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list) {
        for (var i = list.Count - 1; i > 0; i--) {
            var j = UnityEngine.Random.Range(0, i + 1);
            var item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }
}
