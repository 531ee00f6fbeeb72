/*
 * Adds a BezierCurve and a BezierSpline, each given Reset. Run moves two curve points, runs one
 * frame and samples the curve at 0.5. It then adds a curve to the spline, sets control point 5 and
 * the mode at joint 3, and samples the spline at four parameters.
 */
using System;
using UnityEngine;

/// <summary>A Bezier curve and a spline, each added with the editor's Reset.</summary>
public class BezierScene
{
    public BezierCurve curve;
    public BezierSpline spline;

    public BezierScene()
    {
        curve = Program.Add<BezierCurve>("Curve");
        curve.gameObject.SendMessage("Reset");
        // The curve's object is raised 2 units after Reset, so its local points are offset from
        // the spline's.
        curve.transform.localPosition = new Vector3(0f, 2f, 0f);
        spline = Program.Add<BezierSpline>("Spline");
        spline.gameObject.SendMessage("Reset");
    }

    public static void Run()
    {
        BezierScene s = new BezierScene();
        // These writes overwrite indices 1 and 2, so the points array needs at least three entries
        // after Reset.
        s.curve.points[1] = new Vector3(1f, 2f, 0f);
        s.curve.points[2] = new Vector3(4f, 2f, 0f);
        // One 0.02 s frame runs Start and then FixedUpdate and Update on both components, if they
        // define them.
        Engine.Frame(0.02f);
        Console.WriteLine($"curve at 0.5: point {s.curve.GetPoint(0.5f)}, velocity {s.curve.GetVelocity(0.5f)}, direction {s.curve.GetDirection(0.5f)}");

        // addCurve comes before the index-5 write and the joint-3 mode, so those calls act on the
        // lengthened spline.
        s.spline.addCurve();
        s.spline.SetControlPoint(5, new Vector3(6f, 3f, 0f));
        s.spline.SetControlPointMode(3, BezierControlPointMode.Mirrored);
        Console.WriteLine($"spline: {s.spline.ControlPointCount} points, point 5 {s.spline.GetControlPoint(5)}, modes {s.spline.GetControlPointMode(0)} {s.spline.GetControlPointMode(3)} {s.spline.GetControlPointMode(6)}");
        // The parameters include both ends, 0 and 1, and two inner values.
        foreach (float t in new[] { 0f, 0.5f, 0.75f, 1f })
            Console.WriteLine($"spline at {t}: point {s.spline.GetPoint(t)}, velocity {s.spline.GetVelocity(t)}, direction {s.spline.GetDirection(t)}");
    }
}
