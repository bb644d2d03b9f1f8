/*
 * Evaluates quadratic and cubic Bezier curves and their first derivatives from raw control points,
 * clamping t to 0..1 in every overload except the quadratic tangent.
 */
using UnityEngine;

public static class Bezier {
	public static Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, float t) {
		t = Mathf.Clamp01(t);
		float oneMinusT = 1f - t;
		float oneMinusT2 = oneMinusT * oneMinusT;
		float t2 = t * t;

		// Bernstein weights: at t = 0.5 they are 0.25, 0.5 and 0.25, so the points (0,0,0),
		// (1,1,0) and (2,0,0) give (1,0.5,0).
		return p0 * oneMinusT2 + p1 * 2f * oneMinusT * t + p2 * t2;
	}
	public static Vector3 GetTangent (Vector3 p0, Vector3 p1, Vector3 p2, float t) {
		return (p1-p0) * 2f * (1f - t) + (p2-p1) * 2f * t;
	} 
	public static Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
		t = Mathf.Clamp01(t);
		float oneMinusT = 1f - t;
		float oneMinusT2 = oneMinusT * oneMinusT;
		float t2 = t * t;

		return 	p0 * oneMinusT2 * oneMinusT + 
				p1 * 3f * oneMinusT2 * t + 
				p2 * 3f * oneMinusT * t2 +
				p3 * t2 * t;
	}
	public static Vector3 GetTangent (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
		t = Mathf.Clamp01(t);
		float oneMinusT = 1f - t;
		float oneMinusT2 = oneMinusT * oneMinusT;
		float t2 = t * t;
	
		return (p1-p0) * 3f * oneMinusT2 + (p2-p1) * 6f * oneMinusT * t + (p3-p2) * 3f * t2;
	}
}
