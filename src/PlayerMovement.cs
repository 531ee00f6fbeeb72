/*
 * Reads movement and attack input for the player's demon, drives its walk animation and footstep
 * sound, and animates a post-processing sphere mask radius on its first child. Start publishes the
 * instance as the static demon and sets the shared static lives that enemies read and change. An
 * attack empties the horn cooldown, and setShadowTimeStart and setShadowTime restart the opening
 * and closing radius ramps. playLightning raises the static hitframe that every checkIfDamaged
 * reads. Each frame also maps lives onto the heart bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{

    public float speed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    private Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// Enemies subtract one per attack and checkIfDamaged adds one per kill; Update clamps values
    /// above 3.
    /// </summary>
    public static int lives;


    public GameObject PSBody;
    public GameObject PSArea;
    public float areaDur = 0.5f;
    public float bodyDur = 2f;

    /// <summary>
    /// Seconds since the last attack; the attack is allowed once it reaches delayMax.
    /// </summary>
    float delayLeft;

    /// <summary>
    /// Both ramp timers count up in seconds, and a ramp stops once its timer passes its limit (0.2
    /// for the opening ramp, 0.34 for the closing ramp).
    /// </summary>
    float timeShadow = 1;
    float timeShadowStart = 0.2f;
    public Image hornFill;
    public Image heartFill;

    public float delayMax = 3;
    public Animator demAnim;
    public float radiusStart;
    public float radiusEnd;
	public AudioSource attackSound;
	public AudioSource walking;
	
	public demonHit demonHitScript;
    /// <summary>
    /// Enemies reach the player through this field, so it must be set before any enemy attacks.
    /// </summary>
    public static PlayerMovement demon;
    void Start()
    {
        shadowPhase = 0;
        demon = this;

        isWalking = false;
        // Starting just under the 0.34 limit runs the closing ramp for about 0.04 seconds, and
        // then the radius is zeroed.
        timeShadow = .3f;//0.34 max
        isStart = true;

        lives = 3;
        delayLeft = delayMax;


        PSArea.SetActive(false);
    }

    public void screenShake() {
        GetComponent<Animator>().Play("Screenshake", 1);
    }



	bool isWalking;
    int shadowPhase;
    void Update()
    {
		

        if (Input.GetKeyDown(KeyCode.R))
        {
            // R reloads the current scene.
            Application.LoadLevel(Application.loadedLevel);
        }


        // Sets the mask radius once, on the first Update.
        if (isStart)
        {
            isStart = false;
            transform.GetChild(0).GetComponent<SphereMaskPPController>().radius = radiusStart;

        }
        CharacterController control = GetComponent<CharacterController>();


        Vector3 axis = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));




        if (axis.magnitude > 0)
        {
			// isWalking makes the footstep sound start and stop only when walking begins or ends.
			if (!isWalking){
				walking.Play ();
				isWalking = true;
			}
            if (axis.z < 0)
            {
                // The Walk parameter is -1 when moving backward, 1 for any other movement and 0
                // when idle.
                demAnim.SetInteger("Walk", -1);
            }
            else
            {
                demAnim.SetInteger("Walk", 1);
            }
        }
        else
        {
			if (isWalking){
				walking.Stop();
				isWalking = false;
			}
            demAnim.SetInteger("Walk", 0);
        }


        moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        // Makes the input relative to the player's facing, which rotateChar turns with the mouse.
        moveDirection = transform.TransformDirection(moveDirection);
        moveDirection *= speed;

        // Plays only the attack, and empties the horn so that holding Jump attacks once.
        if (Input.GetButton("Jump") && delayLeft >= delayMax)
        {
            // Restarts the cooldown, which refills over delayMax seconds.
            delayLeft = 0;
			attackSound.Play();
            GetComponent<Animator>().Play("Attack");
            demAnim.SetTrigger("attack");
        }


        //shadow
        if (timeShadowStart <= 0.2)
        {
            // timeShadowStart * 5 runs from 0 to 1 over 0.2 seconds; for example after 0.1 seconds
            // the radius is halfway from radiusStart to radiusEnd.
            transform.GetChild(0).
                GetComponent<SphereMaskPPController>().radius =
                Mathf.Lerp(radiusStart, radiusEnd, timeShadowStart*5f);
            timeShadowStart += Time.deltaTime;
            shadowPhase = 1;
        }
        if (timeShadow <= 0.34)
        {

            // timeShadow * 3 reaches about 1 at 0.34 seconds, returning the radius to radiusStart.
            transform.GetChild(0).
                GetComponent<SphereMaskPPController>().radius =
                Mathf.Lerp(radiusEnd, radiusStart, timeShadow*3.0f);
            timeShadow += Time.deltaTime;
            // Cleared on every frame this ramp runs, so a hit raised by playLightning lasts until
            // the closing ramp begins.
            hitframe = false;
            shadowPhase = 2;
        }
        // shadowPhase 2 marks that the closing ramp ran, so the radius is zeroed once when it ends.
        if (timeShadow > 0.34 && shadowPhase == 2)
        {
            transform.GetChild(0).
                GetComponent<SphereMaskPPController>().radius = 0;
            shadowPhase = 0;
        }


        // delayLeft overshoots delayMax by at most one frame's time.
        hornFill.fillAmount = delayLeft / delayMax;
        if (delayLeft <= delayMax)
        {
            delayLeft += Time.deltaTime;
        }
        // moveDirection is rebuilt every frame, so the downward part is only one frame of gravity
        // and does not build up.
        moveDirection.y -= gravity * Time.deltaTime;
        control.Move(moveDirection * Time.deltaTime);

        // On the frame lives is clamped down to 3, heartFill is not updated; the fill steps are 1,
        // 0.6, 0.36 and 0 for 0 or fewer lives.
        if (lives > 3)
        {
            lives = 3;
        }
        else if (lives == 3)
        {
            heartFill.fillAmount = 1;
        }else if (lives == 2)
        {
            heartFill.fillAmount = 0.6f;
        }
        else if (lives == 1)
        {
            heartFill.fillAmount = 0.36f;
        }
        else
        {
            heartFill.fillAmount = 0;
        }
    }


    void setShadowTimeStart()
    {
        // Starting the opening ramp also empties the horn.
        timeShadowStart = 0;
        delayLeft = 0;
    }
    void setShadowTime()
    {
        timeShadow = 0;
    }


    public static bool hitframe = false;
    /// <summary>
    /// Shows the area effect for s seconds.
    /// </summary>
    IEnumerator playArea(float s)
    {
        
        PSArea.SetActive(true);
        yield return new WaitForSeconds(s);
        PSArea.SetActive(false);
    }

    IEnumerator playBody(float s)
    {
        PSBody.SetActive(true);
        yield return new WaitForSeconds(s);
        PSBody.SetActive(false);
    }

    
  

    public void playLightning()
    {
        // Every enemy within 10 units takes one hit while this flag stays up.
        hitframe = true;
        StartCoroutine(playArea(areaDur));
    }
    bool isStart = true;
}
