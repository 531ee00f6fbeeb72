/*
 * Builds a fractal of spinning meshes. Each object picks a random entry of mesh, turns by a random
 * rotation every frame and, while below maxDepth, spawns six children over time, one in each face
 * direction. Children copy their settings from the parent through initializeFractal. That call has
 * to run before the child's Start, so that curDepth and mesh are already set when Start reads
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CubeFractal : MonoBehaviour {

    public Mesh[] mesh;
    public Material material;
    [Range(0.1f, 2f)]
    public float childSize = 0.5f;

    Vector3 rotation;
    private int curDepth;

    [Range(0,4)]
    public int maxDepth = 4;

	// Use this for initialization
	void Start () {
        rotation.x = Random.Range(-1f, 1f);
        rotation.y = Random.Range(-1f, 1f);
        rotation.z = Random.Range(-1f, 1f);

        gameObject.AddComponent<MeshFilter>().mesh = mesh[Random.Range(0, mesh.Length)];
        gameObject.AddComponent<MeshRenderer>().material = material;

        // With maxDepth 4, objects at depths 0 to 3 spawn children, so the objects at depth 4 are
        // the leaves.
        if (curDepth < maxDepth)
            StartCoroutine(createChildren(0.5f));
	}

    // Update is called once per frame
    void Update () {
        transform.Rotate(rotation);
	}

    void initializeFractal(CubeFractal parent, Vector3 dir)
    {
        mesh = parent.mesh;
        material = parent.material;
        curDepth = parent.curDepth + 1;
        maxDepth = parent.maxDepth;
        childSize = parent.childSize;

        transform.parent = parent.transform;
        transform.localScale = Vector3.one * childSize;
        // Example: childSize 0.5 puts the child's centre 0.75 parent units out along dir, at half
        // the parent's scale.
        transform.localPosition = dir * (childSize + 0.5f * childSize);

    }

    IEnumerator createChildren(float t)
    {
        // Children appear one at a time, each after its own random wait of 0.1 to t seconds.
        yield return new WaitForSeconds(Random.Range(0.1f,t));
        new GameObject("Fractal Child").AddComponent<CubeFractal>().initializeFractal(this, Vector3.up);
        yield return new WaitForSeconds(Random.Range(0.1f, t));
        new GameObject("Fractal Child").AddComponent<CubeFractal>().initializeFractal(this, Vector3.down);
        yield return new WaitForSeconds(Random.Range(0.1f, t));
        new GameObject("Fractal Child").AddComponent<CubeFractal>().initializeFractal(this, Vector3.left);
        yield return new WaitForSeconds(Random.Range(0.1f, t));
        new GameObject("Fractal Child").AddComponent<CubeFractal>().initializeFractal(this, Vector3.right);
        yield return new WaitForSeconds(Random.Range(0.1f, t));
        new GameObject("Fractal Child").AddComponent<CubeFractal>().initializeFractal(this, Vector3.forward);
        yield return new WaitForSeconds(Random.Range(0.1f, t));
        new GameObject("Fractal Child").AddComponent<CubeFractal>().initializeFractal(this, Vector3.back);
    }
}
