/*
 * Horizontal mouse motion turns the player. Vertical motion orbits the camera around the player
 * unless the new pitch would fall strictly between x and y.
 */
using UnityEngine;

public class rotateChar : MonoBehaviour {

    public Transform player;
    public Camera yourCam;

    public float mouseSpeed = 3.0f;
    public float x= 80;
    public float y = 280;

    void Update(){

        float xRot = Input.GetAxis("Mouse X") * mouseSpeed;
        float yRot = Input.GetAxis("Mouse Y") * mouseSpeed;

        player.Rotate(0, xRot, 0);

         // eulerAngles.x runs from 0 to 360, so with 80 and 280 the pitch stays within 80 degrees
         // up or down; a camera at 75 asked to reach 85 does not move.
         if (yourCam.transform.eulerAngles.x+(-yRot) > x && yourCam.transform.eulerAngles.x + (-yRot) < y){

          } else {
                     yourCam.transform.RotateAround(player.position, yourCam.transform.right, -yRot);
                }
   }
}
