/*
 * Every spawnDelay seconds, adds a random entry of prefabs as a child, placed spawnDist units from
 * this object's local origin in a random direction, and passes force to the new object's Neucleon
 * component.
 */
using UnityEngine;

public class BallFormingProc : MonoBehaviour
{
    [Range(0f, 20f)]
    public float force = 10f;
    public Transform[] prefabs;

    [Range(0.03f, 0.1f)]
    public float spawnDelay = 0.05f;
    [Range(5, 20)]
    public int spawnDist = 15;

    float timeLeft = 0f;

    public void Reset()
    {
        force = 10;
        spawnDelay = 0.05f;
        spawnDist = 15;
    }

    void spawn()
    {
        Transform t = Instantiate<Transform>(prefabs[Random.Range(0, prefabs.Length)]);
        t.parent = transform;
        t.localPosition = Random.onUnitSphere * spawnDist;
        t.GetComponent<Neucleon>().forceMag = force;
    }

    void Update()
    {
        // timeLeft starts at 0, which is not below zero, so the first spawn happens on the second
        // frame.
        if (timeLeft < 0)
        {
            timeLeft = spawnDelay;
            spawn();
        }
        timeLeft -= Time.deltaTime;
    }
}
