using UnityEngine;

public class cameraRotation : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the main camera aimed at this object's parent.
        Camera.main.transform.LookAt(transform.parent);
    }
}
