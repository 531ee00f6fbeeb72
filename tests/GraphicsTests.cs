/*
 * Drives small scenes frame by frame through Engine.Frame and Program.RunFor and checks the
 * numbers each component must produce: spin angles, grid mesh layout, Bezier points in world
 * space, wave cube positions, fractal growth, pulled-in ball pieces and a doubled screenshot size.
 * Each test builds its own scene after the SceneTest constructor has cleared the engine and fixed
 * the random seed, so counts and positions can be asserted exactly. Time only moves when a test
 * calls a frame or run method, so assertions between calls see the state of a known number of
 * frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GraphicsTests : SceneTest
{
    [Fact]
    public void SpinnerTurnsItsEulersPerSecond()
    {
        // One second of frames must leave the y angle at 45 degrees, so the spinner's rate is 45
        // degrees per second.
        GridScene s = new GridScene();
        Program.RunFor(1f);
        Assert.Equal(45f, s.spinner.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void GridResetBuildsATenByFiveMesh()
    {
        Mesh mesh = new GridScene().grid.GetComponent<MeshFilter>().mesh;
        // A 10 by 5 grid has 11 by 6 = 66 corner vertices, and 10 × 5 quads × 6 indices gives 300
        // triangle indices.
        Assert.Equal(66, mesh.vertices.Length);
        Assert.Equal(300, mesh.triangles.Length);
        Assert.Equal(66, mesh.uv.Length);
        Assert.Equal(66, mesh.tangents.Length);
        // The last vertex, index 65, is the far corner, so its UV is (1, 1).
        AssertNear(new Vector3(10f, 5f, 0f), mesh.vertices[65]);
        Assert.Equal((1f, 1f), (mesh.uv[65].x, mesh.uv[65].y));
        Assert.Equal(-1f, mesh.tangents[0].w);
    }

    [Fact]
    public void GridQuadsWindAcrossRows()
    {
        int[] triangles = new GridScene().grid.GetComponent<MeshFilter>().mesh.triangles;
        // Rows are 11 vertices apart, so quad 0 uses vertices 0, 1, 11 and 12. Indices 60 to 65
        // are quad 10, the first quad of the second row, starting at vertex 11. The last quad, 49,
        // starts at vertex 53 = 4 × 11 + 9.
        Assert.Equal(new[] { 0, 11, 1, 11, 12, 1 }, triangles[..6]);
        Assert.Equal(new[] { 11, 22, 12, 22, 23, 12 }, triangles[60..66]);
        Assert.Equal(new[] { 53, 64, 54, 64, 65, 54 }, triangles[294..]);
    }

    [Fact]
    public void CurveGivesPointsInWorldSpace()
    {
        BezierScene s = new BezierScene();
        AssertNear(new Vector3(2.5f, 2f, 0f), s.curve.GetPoint(0.5f));
        // After a 90 degree turn about z, the point, velocity and direction must all follow the
        // transform. The velocity has length 3, so the direction is the same vector scaled to
        // length 1.
        s.curve.transform.Rotate(0f, 0f, 90f);
        AssertNear(new Vector3(0f, 4.5f, 0f), s.curve.GetPoint(0.5f));
        AssertNear(new Vector3(0f, 3f, 0f), s.curve.GetVelocity(0.5f));
        AssertNear(new Vector3(0f, 1f, 0f), s.curve.GetDirection(0.5f));
    }

    [Fact]
    public void SplineRunsOverItsCurves()
    {
        BezierSpline spline = new BezierScene().spline;
        // The z lift of 5 is added to points but not to velocities, because a translation does not
        // change a derivative.
        spline.transform.localPosition = new Vector3(0f, 0f, 5f);
        spline.addCurve();
        spline.SetControlPoint(5, new Vector3(6f, 3f, 0f));
        // Control points are read back in local space, which is why the lift is added to the
        // expected points by hand.
        Vector3[] p = Enumerable.Range(0, spline.ControlPointCount).Select(spline.GetControlPoint).ToArray();
        Vector3 lift = new Vector3(0f, 0f, 5f);
        // With two curves, spline t of 0.25 maps to curve 0 at t 0.5, and 0.75 maps to curve 1 at
        // t 0.5.
        AssertNear(Bezier.GetPoint(p[0], p[1], p[2], p[3], 0.5f) + lift, spline.GetPoint(0.25f));
        AssertNear(Bezier.GetPoint(p[3], p[4], p[5], p[6], 0.5f) + lift, spline.GetPoint(0.75f));
        AssertNear(new Vector3(7f, 0f, 5f), spline.GetPoint(1f));
        AssertNear(Bezier.GetFirstDerivative(p[3], p[4], p[5], p[6], 0.5f), spline.GetVelocity(0.75f));
        AssertNear(Bezier.GetFirstDerivative(p[3], p[4], p[5], p[6], 1f).normalized, spline.GetDirection(1f));
    }

    [Fact]
    public void SplineTOfOneEndsTheLastCurve()
    {
        BezierSpline spline = new BezierScene().spline;
        // For one to six curves, t of 1 must land exactly on the final control point rather than
        // past the end of the last curve.
        for (int curves = 1; curves <= 6; curves++)
        {
            AssertNear(spline.GetControlPoint(spline.ControlPointCount - 1), spline.GetPoint(1f));
            spline.addCurve();
        }
    }

    [Fact]
    public void AddCurveStepsAlongXAndCopiesTheLastMode()
    {
        BezierSpline spline = new BezierScene().spline;
        Assert.Equal(BezierControlPointMode.Free, spline.GetControlPointMode(3));
        spline.SetControlPointMode(3, BezierControlPointMode.Aligned);
        spline.addCurve();
        // addCurve adds three points, taking the count from 4 to 7. Points 4, 5 and 6 sit at x =
        // 5, 6 and 7.
        Assert.Equal(7, spline.ControlPointCount);
        for (int i = 4; i < 7; i++)
            AssertNear(new Vector3(i + 1f, 0f, 0f), spline.GetControlPoint(i));
        Assert.Equal(BezierControlPointMode.Aligned, spline.GetControlPointMode(6));
        // The mode set on point 3 is also expected on its handle at point 2 and is copied to the
        // new end point 6. Point 1 stays Free.
        Assert.Equal(BezierControlPointMode.Aligned, spline.GetControlPointMode(2));
        Assert.Equal(BezierControlPointMode.Free, spline.GetControlPointMode(1));
    }

    [Fact]
    public void WaveCubesFollowAScrollingSine()
    {
        WaveScene s = new WaveScene(20, 0.5f);
        Engine.Frame(0.02f);
        for (int i = 0; i < 20; i++)
            AssertNear(new Vector3((i - 10) * 0.5f, Mathf.Sin((i - 10) * 0.5f), 0f), s.wave.point[i].localPosition);
        Assert.Equal(-10f, s.wave.cam.transform.position.z);
        Engine.Frame(0.02f);
        // One more frame moves cube 0 to sin(-4.5), so the sine scrolls by one cube step of 0.5
        // each frame.
        Assert.Equal(Mathf.Sin(-9 * 0.5f), s.wave.point[0].localPosition.y, 4);
    }

    [Fact]
    public void CubesPastResolutionAreScaledToZero()
    {
        WaveScene s = new WaveScene(20, 0.5f);
        Engine.Frame(0.02f);
        Assert.Equal(20, s.wave.point.Count(p => p.localScale.x == 0.5f));
        s.wave.resolution = 10;
        Engine.Frame(0.02f);
        // Lowering the resolution to 10 keeps only the first 10 cubes at full scale, and every
        // cube after them is scaled to zero.
        Assert.Equal(10, s.wave.point.Count(p => p.localScale.x == 0.5f));
        Assert.All(s.wave.point.Skip(10), p => Assert.Equal(0f, p.localScale.magnitude));
    }

    [Fact]
    public void FractalGrowsSixStaggeredChildrenACube()
    {
        FractalScene s = new FractalScene(1);
        int count = 0, frames = 0;
        // The cap of 200 frames stops the loop if the children never reach six.
        while (count < 6 && frames < 200)
        {
            Engine.Frame(0.05f);
            frames++;
            // Each frame may add at most one child.
            Assert.InRange(s.root.transform.childCount - count, 0, 1);
            count = s.root.transform.childCount;
        }
        // At 0.05 s per frame, six waits of at least 0.1 s each take at least 12 frames.
        Assert.True(frames >= 12, "six waits of at least 0.1 s");
        Engine.Frame(0.05f);
        Vector3[] offsets = { Vector3.up, Vector3.down, Vector3.left, Vector3.right, Vector3.forward, Vector3.back };
        for (int i = 0; i < 6; i++)
        {
            Transform child = s.root.transform.GetChild(i);
            AssertNear(offsets[i] * 0.75f, child.localPosition);
            Assert.Equal(0.5f, child.localScale.x);
            // Each child's mesh must be one of the root's meshes, and each child must share the
            // root's material object.
            Assert.Contains(child.GetComponent<MeshFilter>().mesh, s.root.mesh);
            Assert.Same(s.root.material, child.GetComponent<MeshRenderer>().material);
        }
        Vector3 turn = s.root.transform.eulerAngles;
        Engine.Frame(0.05f);
        // The root must keep turning from frame to frame after it has grown.
        Assert.NotEqual(turn, s.root.transform.eulerAngles);
    }

    [Fact]
    public void FractalStopsAtMaxDepth()
    {
        FractalScene s = new FractalScene(2);
        Program.RunFor(8f, 0.05f);
        // With depth 2, each of the 6 first-level children grows its own 6 children, giving 36,
        // and nothing grows at depth 3.
        Assert.Equal(6, s.Count(1));
        Assert.Equal(36, s.Count(2));
        Assert.Equal(0, s.Count(3));
    }

    [Fact]
    public void BallSpawnsPiecesOnItsSphereThatArePulledIn()
    {
        BallScene s = new BallScene();
        Engine.Frame(0.02f);
        Assert.Equal(0, s.ball.transform.childCount);
        Engine.Frame(0.02f);
        Transform first = s.ball.transform.GetChild(0);
        Vector3 spawnedAt = first.localPosition;
        // Nothing spawns on the first frame. The first piece appears on the second frame, 15 units
        // from the centre, with a force magnitude of 10.
        Assert.Equal(15f, spawnedAt.magnitude, 3);
        Assert.Equal(10f, first.GetComponent<Neucleon>().forceMag);
        Engine.Frame(0.02f);
        // One frame later, the velocity is the spawn offset times -10 × 0.02, so it points toward
        // the centre with magnitude 15 × 0.2 = 3.
        AssertNear(spawnedAt * (-10f * 0.02f), first.GetComponent<Rigidbody>().velocity);
        Program.RunFor(0.5f);
        Assert.Equal(9, s.ball.transform.childCount);
        Assert.True(first.localPosition.magnitude < 14f);
    }

    [Fact]
    public void ClickCapturesTheScreenAtTwiceItsSize()
    {
        // The old screenshot is deleted so that a file from an earlier run cannot pass the check.
        File.Delete("Screenshot.png");
        Screen.width = 320;
        Screen.height = 200;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.Add<SShot>("Camera");
        Engine.Frame(0.02f);
        Assert.False(File.Exists("Screenshot.png"));
        Input.PressMouseButton(0);
        Engine.Frame(0.02f);
        // Standard output is restored before the assertions run, so later output is not captured
        // into the writer.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        byte[] png = File.ReadAllBytes("Screenshot.png");
        Assert.Equal("Screen shot!", output.ToString().Trim());
        // PNG stores the width and height as big-endian integers at bytes 16 to 23. A 320 by 200
        // screen must give 640 by 400.
        Assert.Equal(640, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
        Assert.Equal(400, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
    }
}
