/*
 * Builds a CubeFractal with two meshes, a material and a maxDepth, and runs it with 0.05 s frames.
 * It counts the transforms at each depth below the root by recursion over the children.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>The cube fractal: one CubeFractal with two meshes to pick from.</summary>
public class FractalScene
{
    public CubeFractal root;

    public FractalScene(int maxDepth)
    {
        root = Program.Add<CubeFractal>("Fractal");
        root.mesh = new[] { new Mesh { name = "Cube" }, new Mesh { name = "Rounded Cube" } };
        root.material = new Material { name = "Fractal" };
        root.maxDepth = maxDepth;
    }

    /// <summary>
    /// This counts the transforms exactly depth levels below the root, not a running total.
    /// </summary>
    public int Count(int depth) => Depth(root.transform, depth);

    /// <summary>
    /// Depth 0 counts the node itself as 1; deeper levels sum the children's counts at depth − 1. A
    /// node with no children gives 0 past depth 0, and a root with 5 children of 5 children each
    /// gives Count(2) = 25.
    /// </summary>
    static int Depth(Transform t, int depth) =>
        depth == 0 ? 1 : Enumerable.Range(0, t.childCount).Sum(i => Depth(t.GetChild(i), depth - 1));

    public static void Run()
    {
        FractalScene s = new FractalScene(4);
        // This is 20 frames of 0.05 s.
        Program.RunFor(1f, 0.05f);
        Console.WriteLine($"after 1 s: {s.root.transform.childCount} children of the root, {s.Count(2)} grandchildren");
        // This is 240 more frames, so 13 s in all.
        Program.RunFor(12f, 0.05f);
        // Depths 0 through 5 are counted, one level past the maxDepth of 4 given above.
        Console.WriteLine($"after 13 s: cubes by depth {string.Join(" / ", Enumerable.Range(0, 6).Select(s.Count))}");
        Transform child = s.root.transform.GetChild(0);
        Console.WriteLine($"first child: scale {child.localScale.x}, offset {child.localPosition}, mesh {child.GetComponent<MeshFilter>().mesh.name}, turned to {child.eulerAngles}");
    }
}
