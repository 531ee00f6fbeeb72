/*
 * Rotates the object by EulersPerSecond degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Spinner : MonoBehaviour
{

    public Vector3 EulersPerSecond;

    void Update()
    {
        this.transform.Rotate(EulersPerSecond * Time.deltaTime);
    }
}
