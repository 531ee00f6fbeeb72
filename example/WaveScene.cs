/*
 * Builds a tagged main camera, a cube template kept out of the scene, and cubeVisualEquations with
 * a 100-slot point array, a resolution and a size. Run prints how many points are shown or scaled
 * to zero, the camera's z, and the first five heights over two frames.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>The sine-wave cubes: cubeVisualEquations with a cube prefab and the camera.</summary>
public class WaveScene
{
    public cubeVisualEquations wave;

    public WaveScene(int resolution, float size)
    {
        Camera cam = Program.Add<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        GameObject cube = new GameObject("Cube");
        // The template leaves the scene, so Frame never ticks it and it serves only as the prefab.
        Engine.KeepOutOfScene(cube);
        cube.AddComponent<MeshFilter>().mesh = new Mesh { name = "Cube" };
        wave = Program.Add<cubeVisualEquations>("Wave");
        wave.cubePrefab = cube.transform;
        // The array has 100 slots whatever the resolution. Run's lambdas read every slot, so each
        // must hold a transform after the first frame.
        wave.point = new Transform[100];
        wave.resolution = resolution;
        wave.size = size;
        wave.cam = cam;
    }

    public static void Run()
    {
        // Resolution 20 and size 0.5 are the values this run uses.
        WaveScene s = new WaveScene(20, 0.5f);
        Engine.Frame(0.02f);
        Console.WriteLine($"{s.wave.point.Count(p => p.localScale.x > 0)} cubes shown, {s.wave.point.Count(p => p.localScale.x == 0)} scaled to 0, camera z {s.wave.cam.transform.position.z}");
        Console.WriteLine("heights: " + string.Join(" ", s.wave.point.Take(5).Select(p => p.localPosition.y.ToString("0.00"))));
        // One more 0.02 s frame, then the same five heights are printed again.
        Engine.Frame(0.02f);
        Console.WriteLine("next frame: " + string.Join(" ", s.wave.point.Take(5).Select(p => p.localPosition.y.ToString("0.00"))));
    }
}
