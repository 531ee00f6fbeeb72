/*
 * Applies the player's area attack to this enemy. While hitframe is up and the player is within 10
 * units horizontally, it removes one life once. canGetHit rearms only after hitframe drops.
 */
using UnityEngine;

public class checkIfDamaged : MonoBehaviour
{
    public Transform devilPos;
    bool canGetHit;
    void Start()
    {
        canGetHit = true;
        devilPos = GameObject.FindGameObjectWithTag("Player").transform;
    }

    float getDist(Vector3 a, Vector3 b)
    {
        // Distance in the x-z plane, ignoring height; for example (0,5,0) and (6,0,8) give 10,
        // which still counts as a hit.
        return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.z - b.z) * (a.z - b.z));
    }
    void Update()
    {
        if (PlayerMovement.hitframe && canGetHit && getDist(transform.position, devilPos.position) <= 10)
        {
            GetComponent<AIProperties>().livesLeft--;
            if (GetComponent<AIProperties>().livesLeft <= 0) {
                // Every decrement that leaves livesLeft at zero or below gives the player one life
                // back.
                PlayerMovement.lives += 1;
            }
            canGetHit = false;
        }
        if (!PlayerMovement.hitframe)
        {
            canGetHit = true;
        }
    }
}
