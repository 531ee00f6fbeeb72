/*
 * Animates a scrolling sine wave of cubes. Start creates one cube for each entry of point. Each
 * frame, Update places the first resolution cubes along x, with heights taken from the sine of a
 * phase that shifts every frame, and hides the remaining cubes. It also moves the camera back as
 * the wave gets wider.
 */
using UnityEngine;

public class cubeVisualEquations : MonoBehaviour {

    public Transform cubePrefab;

    public Transform[] point;

    [Range(10, 100)]
    public int resolution = 10;
    [Range(0.05f, 3f)]
    public float size = 1f;
    int step;

    int frameCount;

    [Range(10, 100)]
    public int camZDistance = 50;

    public Camera cam;
    private Transform camTrans;

    // Use this for initialization
    void Start() {
        frameCount = 0;
        camTrans = cam.transform;
        for (int i = 0; i < point.Length; i++)
        {
            point[i] = Instantiate(cubePrefab);
            point[i].SetParent(transform, false);
        }
    }


    // Update is called once per frame
    void Update () {
        // frameCount grows every frame, shifting the sine phase by size per frame so the wave
        // scrolls.
        step = -resolution / 2 + frameCount;
        frameCount++;
        // Example: camZDistance 50, size 1 and resolution 10 put the camera at z = -10.
        cam.transform.position = new Vector3(camTrans.position.x, camTrans.position.y, -camZDistance*size*resolution/50);

        // The loop always reads indices 0 to 99, so point needs at least 100 entries.
        for (int i = 0; i < 100; i++)
        {
            if (i < resolution)
            {
                float x = (i - resolution / 2) * size;
                float z = (i + step) * size;
                point[i].localPosition = new Vector3(x, Mathf.Sin(z), 0f);
                point[i].localScale = Vector3.one * size;
            }
            else
                point[i].localScale = Vector3.zero;
        }
    }
}
