/*
 * Flashes the player's mesh with the single material for 0.3 seconds each time changeReady is set,
 * which enemies do on every attack. Start keeps the original materials and builds a same-length
 * array filled with single, and the coroutine swaps in that array and then restores the originals.
 */
using UnityEngine;
using System.Collections;

public class demonHit : MonoBehaviour
{
    public bool changeReady;
    Material[] mats;
    Material[] hit;
    public Material single;
    void Start()
    {
        changeReady = false;
        mats = GetComponent<SkinnedMeshRenderer>().materials;
        hit = new Material[mats.Length];
        for (int i = 0; i < mats.Length; i++)
        {
            hit[i] = single;
        }
    }

    void setHit()
    {
        StartCoroutine(returnToNormal(.3f));
    }


    void Update()
    {
        if (changeReady)
        {
            setHit();
            // Cleared on the same frame, so one attack starts one flash.
            changeReady = false;
        }
    }

    IEnumerator returnToNormal(float n)
    {
        GetComponent<SkinnedMeshRenderer>().materials = hit;
        yield return new WaitForSeconds(n);
        GetComponent<SkinnedMeshRenderer>().materials = mats;
    }
}
