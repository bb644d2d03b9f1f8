/*
 * Sums straight-line distances between evenly spaced spline samples into a cumulative table, then
 * turns a travel distance into a spline parameter by interpolating within that table.
 * CalculateDistanceLookup must fill the arrays before GetTForDistance gives useful results, and
 * Reset refills them.
 */
using UnityEngine;

public class BezierSplineWalker : MonoBehaviour {

  public BezierSpline Spline;

  [SerializeField] private int[] _steps;
  [SerializeField] private float[] _distances;

  public void CalculateDistanceLookup() {
    if (Spline == null) {
      _steps = new int[0];
      _distances = new float[0];
    } else {
      var curveSteps = Spline.StepsPerCurve * Spline.CurveCount;
      _steps = new int[curveSteps + 1];
      _distances = new float[curveSteps + 1];

      _steps[0] = 0;
      _distances[0] = 0f;
      var currentDistance = 0f;

      var p0 = Spline.GetLocalPoint(0f);
      for (var i = 1; i <= curveSteps; i++) {
        var p1 = Spline.GetLocalPoint(i / (float)curveSteps);
        var dist = Vector2.Distance(p0, p1);
        currentDistance += dist;

        _steps[i] = i;
        _distances[i] = currentDistance;

        p0 = p1;
      }
    }
  }

  public float GetTForDistance(float distance) {
    for (int i = 1; i < _steps.Length; i++) {
      var dist0 = _distances[i - 1];
      var dist1 = _distances[i];

      if (dist1 >= distance) {
        // Example: with distances 0, 2, 5 and distance 3.5, the loop stops at i 2, giving t 0.5
        // and result (1 + 0.5) / 2 = 0.75.
        var t = (distance - dist0) / (dist1 - dist0);
        return (i - 1 + t) / (_steps.Length - 1);
      }
    }

    // Distances past the total length, or an empty table, give the end parameter.
    return 1f;
  }
    
  void Reset() {
    CalculateDistanceLookup();
  }

}
