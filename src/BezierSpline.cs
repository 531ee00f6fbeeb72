/*
 * Chains cubic Bézier segments that share their end points: points holds 3n+1 control points for n
 * segments, and t in [0,1] is split evenly across the segments, with results in world space. modes
 * keeps one mode per joint, and addCurve grows both arrays together.
 */
using UnityEngine;

public class BezierSpline : MonoBehaviour {

    [SerializeField]
    private Vector3[] points;
    [SerializeField]
    private BezierControlPointMode[] modes;

    public int steps = 10;
    public bool showDirection = true;

    [Range(0f, 2f)]
    public float directionScale = 0.5f;

    public int ControlPointCount
    {
        get { return points.Length; }
    }

    public Vector3 GetControlPoint(int index)
    {
        return points[index];
    }

    public void SetControlPoint(int index, Vector3 point)
    {
        points[index] = point;
    }

    public Vector3 GetPoint(float t)
    {
        // Example: 7 points give 2 curves and s = 0.5, so t = 0.75 selects curve 1 with local t =
        // 0.5.
        int curveCount = (points.Length-1) / 3 ;
        float s = 1f / curveCount;

        int curve = (int)(t / s);
        // At t = 1 the division lands one curve past the end, so it steps back to the last curve,
        // which then gets local t = 1.
        if (t == 1)
            curve--;
        t = (t - curve * s) / s;        
        return transform.TransformPoint(Bezier.GetPoint(points[(3 * curve) + 0], points[(3 * curve) + 1], points[(3 * curve) + 2], points[(3 * curve) + 3], t));
    }

    public Vector3 GetVelocity(float t)
    {
        int curveCount = (points.Length - 1) / 3;
        
        float s = 1f / curveCount;

        int curve = (int)(t / s);
        if (t == 1)
            curve--;
        t = (t - curve * s) / s;
        return transform.TransformPoint(Bezier.GetFirstDerivative(points[(3 * curve) + 0], points[(3 * curve) + 1], points[(3 * curve) + 2], points[(3 * curve) + 3], t)) - transform.position;
    }


    public Vector3 GetDirection(float t)
    {
        return GetVelocity(t).normalized;
    }

    public void Reset()
    {
        showDirection = true;
        points = new Vector3[] {
            new Vector3(1f, 0f, 0f),
            new Vector3(2f, 0f, 0f),
            new Vector3(3f, 0f, 0f),
            new Vector3(4f, 0f, 0f)
        };
        // One mode per joint: GetControlPointMode maps indices 0 and 1 to mode 0, and indices 2 to
        // 4 to mode 1.
        modes = new BezierControlPointMode[2];
    }

    public void addCurve()
    {
        Vector3 point = points[points.Length-1];
        System.Array.Resize(ref points, points.Length + 3);

        // Places the three new points one unit apart along x past the old last point; for example,
        // x = 4 gives 5, 6 and 7.
        for (int i = 3; i >= 1; i--)
        {
            point.x++;
            points[points.Length - i] = point;
        }

        System.Array.Resize(ref modes, modes.Length + 1);
        modes[modes.Length - 1] = modes[modes.Length - 2];
    }
    public BezierControlPointMode GetControlPointMode(int i) {
		return modes[(i + 1) / 3];
	}

	public void SetControlPointMode (int i, BezierControlPointMode mode)
    {
        modes[(i + 1) / 3] = mode;
		
	}
}
