/*
 * Turns the object every frame so its forward axis points at the main camera.
 */
using UnityEngine;

public class faceCamera : MonoBehaviour
{

    void Update()
    {
        transform.LookAt(Camera.main.transform.position);
    }
}
