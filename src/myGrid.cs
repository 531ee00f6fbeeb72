/*
 * Builds a flat grid mesh of xSize by ySize quads in the XY plane on Awake, including in edit
 * mode. Vertices are laid out row by row, with uv running from 0 to 1 and a fixed tangent, and
 * each quad then gets two triangles. OnDrawGizmos draws a sphere at each vertex once vertices
 * exists.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]

public class myGrid : MonoBehaviour {
    public int xSize, ySize;

    private Vector3[] vertices;

    private Mesh mesh;
    // Use this for initialization
    void Awake () {
        Generate();
	}

    void Generate()
    {
        GetComponent<MeshFilter>().mesh = mesh = new Mesh();
        mesh.name = "Procedural Grid";
        // There is one more vertex than quads along each axis, so xSize 10 and ySize 5 give 66
        // vertices.
        vertices = new Vector3[(xSize + 1) * (ySize + 1)];
        Vector2[] uv = new Vector2[vertices.Length];
        Vector4[] tangents = new Vector4[vertices.Length];
        Vector4 tangent = new Vector4(1f, 0f, 0f, -1f);
        for (int v = 0, y = 0; y <= ySize; y++)
            for (int x = 0; x <= xSize; x++, v++)
            {
                vertices[v] = new Vector3(x, y);
                uv[v] = new Vector2((float)x / xSize, (float)y / ySize);
                tangents[v] = tangent;
            }
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.tangents = tangents;



        int[] triangles = new int[(xSize * ySize * 6)];
        // The extra vi++ at the end of each row skips the row's last vertex, which starts no quad.
        for (int ti = 0, vi = 0, y = 0; y < ySize; y++, vi++)
        {
            for (int x = 0; x < xSize; x++, ti+=6, vi++)
            {
                // xSize is raised to the row width while the six indices are written, so vi +
                // xSize is the vertex directly above vi; it is restored before the next quad.
                xSize++;
                triangles[ti] = vi;
                triangles[ti + 1] = vi + xSize;
                triangles[ti + 2] = vi + 1;
                triangles[ti + 3] = vi + xSize;
                triangles[ti + 4] = vi + xSize + 1;
                triangles[ti + 5] = vi + 1;
                xSize--;
            }
        }
        mesh.triangles = triangles;
        mesh.RecalculateNormals();
    }

    void OnDrawGizmos()
    {
        if (vertices == null)
        {
            return;
        }
        Gizmos.color = Color.black;
        for (int i = 0; i < vertices.Length; i++)
        {
            Gizmos.DrawSphere(vertices[i], 0.1f);
        }
    }

    public void Reset()
    {
        xSize = 10;
        ySize = 5;
    }
}
