/*
 * Holds two public points, p0 and p1, and has no behaviour.
 */
using UnityEngine;

public class Line : MonoBehaviour {

    public Vector3 p0, p1;

}
