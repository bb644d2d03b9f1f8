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
}
