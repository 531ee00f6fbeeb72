/*
 * Wraps Bezier for one curve whose four control points are in local space, and returns positions,
 * velocities and unit directions in world space.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour {

    public Vector3[] points;
    public bool showDirection;
    [Range(0f, 2f)]
    public float directionScale = 0.5f;
    public int steps = 10;

    public void Reset()
    {
        showDirection = false;
        steps = 10;
        points = new Vector3[] {
            new Vector3(1f, 0f, 0f),
            new Vector3(2f, 0f, 0f),
            new Vector3(3f, 0f, 0f),
            new Vector3(4f, 0f, 0f)
        };
    }

    public Vector3 GetPoint(float t)
    {
        return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
    }

    public Vector3 GetVelocity(float t)
    {
        // Subtracting transform.position after TransformPoint leaves only rotation and scale
        // applied, because a velocity is a direction rather than a position.
        return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t))-transform.position;
    }


    public Vector3 GetDirection(float t)
    {
        return GetVelocity(t).normalized;
    }
}
