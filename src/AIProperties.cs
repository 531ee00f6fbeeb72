/*
 * Drives one enemy: it wanders, follows or flees the player, attacks within range and plays voice
 * and animation cues as its lives fall. Each frame Update refreshes the damage bar, faces along
 * dir, lets setAudios fire the one-time cues, then stops once no lives remain. The player's
 * position comes from the checkIfDamaged component on the same object, whose Start must have run
 * so devilPos is set; that component also lowers livesLeft. Attacks lower the static
 * PlayerMovement.lives and set the player's hit-flash flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class AIProperties : MonoBehaviour
{
    public int lifeTotal;
    public int livesLeft;
    public float speed;
    public float MaxRandomDistance;
    /// <summary>
    /// Grows by speed on every wandering frame; once it reaches MaxRandomDistance a new random
    /// direction is picked and it restarts from zero.
    /// </summary>
    float DistanceMoved;

    public bool isFollow;
    public float maxScaredDist;

    public bool canAttack;
    public float attackRange;
    public float reloadTime;
    /// <summary>
    /// Counts up in seconds toward reloadTime; starting it equal to reloadTime lets the first
    /// attack happen as soon as the player is in range.
    /// </summary>
    float reloadTimeLeft;

    public Image percentage;

    public GameObject attackPS;


    /// <summary>
    /// One flag per cue, so each cue plays at most once.
    /// </summary>
    bool isSaidEntrance;
    bool isSaidMid;
    bool isSaidEnd;
    bool isSaidEvil;

    public AudioClip startAudio;
    public AudioClip midAudio;
    public AudioClip endAudio;
    public AudioClip evilAudio;
    public AudioClip attackAudio;

    public GameObject[] stuffToEnable;
    public GameObject[] stuffToDisable;

    public string goodAnim;
    public string evilAnim;
    public string attackAnim;

    /// <summary>
    /// Radius around the player inside which the entrance cue fires and following or fleeing
    /// replaces wandering.
    /// </summary>
    float awareDistance = 20;
    Vector3 dir;

    void Start()
    {
		makeAnimation("walk",0);
        isSaidEntrance = false;
        isSaidMid = false;
        isSaidEnd = false;
        isSaidEvil = false;

        // say alternates between these two sources, so a new clip starts on the other source and
        // the previous one keeps playing.
        gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<AudioSource>();
        reloadTimeLeft = reloadTime;
        livesLeft = lifeTotal;
        DistanceMoved = 0;
        // Zeroing y keeps the direction horizontal, and its length stays below 1, so wandering
        // speed varies from leg to leg.
        dir = Random.insideUnitSphere;
        dir.y = 0;
    }
	void makeAnimation(string s, int layer){
		// An empty animation name skips playback; the layer argument picks which child of the
		// first child holds the Animator.
		if (s==string.Empty){
			return;
		}
        transform.GetChild(0).GetChild(layer).GetComponent<Animator>().Play(s);
	}
    void becomeEvil()
    {
        for (int i = 0; i < stuffToDisable.Length; i++)
        {
            stuffToDisable[i].SetActive(false);
        }
        for (int i = 0; i < stuffToEnable.Length; i++)
        {
            stuffToEnable[i].SetActive(true);
        }
		makeAnimation(evilAnim, 1);

    }
    int lastAudioPlayed;
    void say(AudioClip a)
    {
        if (a == null)
        {
            return;
        }
        // The counter goes up before indexing, so the first clip uses source 1 and the next one
        // uses source 0.
        lastAudioPlayed++;
        GetComponents<AudioSource>()[lastAudioPlayed % 2].clip = a;
        GetComponents<AudioSource>()[lastAudioPlayed % 2].Play();

    }
    void setAudios()
    {
        if (!isSaidEntrance && Vector3.Distance(transform.GetComponent<checkIfDamaged>().devilPos.position, transform.position) < awareDistance)
        {
            isSaidEntrance = true;
            makeAnimation(goodAnim, 0);
            say(startAudio);
        }
        // Fires only on a frame when livesLeft is exactly 3, so with lifeTotal below 3 this cue
        // never plays.
        if (!isSaidMid && livesLeft == 3)
        {
            isSaidMid = true;
            say(midAudio);
        }
        if (!isSaidEnd && livesLeft == 1)
        {
            isSaidEnd = true;
            say(endAudio);
        }
        if (!isSaidEvil && livesLeft == 0)
        {
            // becomeEvil swaps the enabled objects and starts the evil animation before the evil
            // clip plays.
            becomeEvil();
            isSaidEvil = true;
            say(evilAudio);
        }
    }
    void Update()
    {
        CharacterController control = GetComponent<CharacterController>();
        // Shows the fraction of lives lost; for example lifeTotal 5 and livesLeft 3 give (5 - 3) /
        // 5 = 0.4.
        percentage.fillAmount = (float)(lifeTotal - livesLeft) / lifeTotal;
        transform.LookAt(transform.position + dir);
        setAudios();
        // After the last life the bar, facing and cues still update, but the enemy no longer
        // attacks or moves.
        if (livesLeft <= 0)
        {
            return;
        }

        if (canAttack)
        {
            // Reload time runs only while canAttack is set.
            if (reloadTimeLeft < reloadTime)
            {
                reloadTimeLeft += Time.deltaTime;
            }
            else if (reloadTimeLeft >= reloadTime && Vector3.Distance(transform.GetComponent<checkIfDamaged>().devilPos.position, transform.position) <= attackRange)
            {
                say(attackAudio);
				makeAnimation(attackAnim,0);
                reloadTimeLeft = 0;
                PlayerMovement.demon.screenShake();
                PlayerMovement.lives--;

                PlayerMovement.demon.demonHitScript.changeReady = true;

                attackPS.SetActive(true);
            }
        }


        // Wanders when not following or when the player is beyond awareDistance; this path falls
        // through to the direct position change at the end.
        if (!isFollow || Vector3.Distance(transform.GetComponent<checkIfDamaged>().devilPos.position, transform.position) > awareDistance)
        {
            DistanceMoved += speed;
            if (DistanceMoved >= MaxRandomDistance)
            {
                DistanceMoved = 0;
                dir = Random.insideUnitSphere;
                dir.y = 0;
            }
        }
        else
        {
            // Dead band of 1 unit either side of maxScaredDist; for example with 5 the enemy holds
            // still between 4 and 6.
            if (Vector3.Distance(transform.GetComponent<checkIfDamaged>().devilPos.position, transform.position) < maxScaredDist + 1
              && Vector3.Distance(transform.GetComponent<checkIfDamaged>().devilPos.position, transform.position) > maxScaredDist - 1)
            {
                return;
            }
            if (Vector3.Distance(transform.GetComponent<checkIfDamaged>().devilPos.position, transform.position) < awareDistance)
            {
                // At or beyond maxScaredDist it approaches and closer in it flees, so it settles
                // in the dead band.
                if (Vector3.Distance(transform.GetComponent<checkIfDamaged>().devilPos.position, transform.position) >= maxScaredDist)
                {
                    dir = (transform.GetComponent<checkIfDamaged>().devilPos.position - transform.position).normalized;
                }
                else
                {
                    dir = (transform.position - transform.GetComponent<checkIfDamaged>().devilPos.position).normalized;
                }
                dir.y = 0;
                // The step is speed per frame, not scaled by Time.deltaTime, and goes through the
                // CharacterController.
                control.Move(dir * speed);
                return;
            }
            else
            {
                return;
            }
        }

        // Wandering moves the transform directly, not through the CharacterController.
        transform.position += dir * speed;
    }
}
