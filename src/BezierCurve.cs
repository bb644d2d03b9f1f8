/*
 * Holds four local-space control points of a cubic curve and returns world-space points and
 * tangents through Bezier; Points needs at least four entries.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour {
	public Vector3[] Points;

	public Vector3 GetPoint (float t) {
		return transform.TransformPoint(Bezier.GetPoint(Points[0], Points[1], Points[2], Points[3], t));
	}
	public Vector3 GetTangent (float t) {
		// Subtracting the world position cancels translation, so the tangent stays a direction,
		// while rotation and scale still apply.
		return transform.TransformPoint(Bezier.GetTangent(Points[0], Points[1], Points[2], Points[3], t)) - transform.position;
	}

	public void Reset () {
		Points = new Vector3[] {
			new Vector3(0f, 0f, 0f),
			new Vector3(1f, 1f, 0f),
			new Vector3(2f, 1f, 0f),
			new Vector3(3f, 0f, 0f)
		};
	}
	public int LineSteps = 10;
}
