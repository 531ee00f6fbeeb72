using System;
using UnityEngine;

/// <summary>
/// The grid: myGrid added where the editor would, with Reset, then awoken when the scene plays,
/// with a Spinner on it.
/// </summary>
public class GridScene
{
    public myGrid grid;
    public Spinner spinner;

    public GridScene()
    {
        GameObject gameObject = new GameObject("Grid");
        gameObject.SetActive(false);
        grid = gameObject.AddComponent<myGrid>();
        gameObject.SendMessage("Reset");
        spinner = gameObject.AddComponent<Spinner>();
        spinner.EulersPerSecond = new Vector3(0f, 45f, 0f);
        gameObject.SetActive(true);
    }

    public static void Run()
    {
        GridScene s = new GridScene();
        Mesh mesh = s.grid.GetComponent<MeshFilter>().mesh;
        Console.WriteLine($"{mesh.name}: {s.grid.xSize} x {s.grid.ySize}, {mesh.vertices.Length} vertices, {mesh.triangles.Length} triangle indices, {mesh.uv.Length} uv, {mesh.tangents.Length} tangents");
        Console.WriteLine($"first quad: {string.Join(" ", mesh.triangles[..6])}");
        Program.RunFor(1f);
        Console.WriteLine($"spinner after 1 s: {s.spinner.transform.eulerAngles}");
    }
}
