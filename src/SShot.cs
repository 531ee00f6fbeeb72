/*
 * Saves a screenshot at double resolution each time the left mouse button is pressed.
 */
using UnityEngine;

public class SShot : MonoBehaviour {



    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            print("Screen shot!");
            ScreenCapture.CaptureScreenshot("Screenshot.png",2);
        }
    }
}
