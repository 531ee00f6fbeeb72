/*
 * Builds the demon game as level 0: the demon with its renderer, two sounds, hit flash, mask,
 * model, camera and PlayerMovement, and a creature with AIProperties, halo, hidden evil eyes and a
 * drain bar. Run loads it and sets input axes, a held button and a one-frame key press between
 * Engine frames. It then prints state read back from the components: positions, animator states
 * and parameters, bar fills, mask radius and a shader global. The level builder sets the static
 * Current, so after the R reload Run reads Current, because the old instance's objects have left
 * the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The demon game as a scene would hold it: the demon with its mask, model, effects, sounds and
/// camera, the two bars, and one creature. It is level 0, so R reloads it.
/// </summary>
public class DemonScene
{
    /// <summary>
    /// Only the registered builder assigns this, both on the first load and on any later reload of
    /// level 0.
    /// </summary>
    public static DemonScene Current;

    public GameObject demon;
    public PlayerMovement player;
    public SphereMaskPPController mask;
    public Animator model;
    public demonHit hitFlash;
    public Camera cam;
    public GameObject creatureObject;
    public AIProperties creature;
    public faceCamera billboard;
    public GameObject halo, evilEyes;

    /// <summary>Registers the scene as level 0 and loads it.</summary>
    public static DemonScene Load()
    {
        // Outside a frame, Engine.LoadLevel loads at once, so the builder has run and set Current
        // before the return below. A load requested during a frame waits until that frame ends.
        Engine.RegisterLevel(0, () => Current = new DemonScene());
        Application.LoadLevel(0);
        return Current;
    }

    /// <summary>
    /// The constructor is private, so scenes come only from the level builder.
    /// </summary>
    DemonScene()
    {
        demon = new GameObject("Demon") { tag = "Player" };
        demon.AddComponent<CharacterController>();
        demon.AddComponent<Animator>();
        // Run prints materials[0].name to show the hit flash: "skin" is the starting name.
        demon.AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material { name = "skin" }, new Material { name = "horns" } };
        // The two AudioSources are handed to PlayerMovement below as attackSound and walking; Run
        // reads their isPlaying.
        AudioSource attackSound = demon.AddComponent<AudioSource>();
        AudioSource walking = demon.AddComponent<AudioSource>();
        hitFlash = demon.AddComponent<demonHit>();
        hitFlash.single = new Material { name = "hit" };
        // The mask is parented to the demon, so the position that SphereMaskPPController writes to
        // _MaskPosition follows the demon.
        mask = Program.Add<SphereMaskPPController>("Shadow Mask", demon.transform);
        model = Program.Add<Animator>("Model", demon.transform);
        cam = Program.Add<Camera>("Main Camera", demon.transform);
        // The tag lets Camera.main find this camera, since it returns the first Camera on an
        // active object tagged MainCamera.
        cam.gameObject.tag = "MainCamera";
        // This is a local offset, 3 units up and 8 back from the demon, and the camera moves with
        // it as a child.
        cam.transform.localPosition = new Vector3(0f, 3f, -8f);
        cam.gameObject.AddComponent<cameraRotation>();
        rotateChar look = cam.gameObject.AddComponent<rotateChar>();
        look.player = demon.transform;
        look.yourCam = cam;

        // Every field below is set before the first Frame, and Frame calls Start only then, so
        // PlayerMovement's Start sees them all.
        player = demon.AddComponent<PlayerMovement>();
        player.demAnim = model;
        player.attackSound = attackSound;
        player.walking = walking;
        player.demonHitScript = hitFlash;
        player.PSBody = new GameObject("Body Lightning");
        player.PSArea = new GameObject("Area Lightning");
        // The lightning objects are parented with worldPositionStays false, so they sit at the
        // demon's origin.
        player.PSBody.transform.SetParent(demon.transform, false);
        player.PSArea.transform.SetParent(demon.transform, false);
        // The bars are root objects; an Image's fillAmount starts at 1.
        player.hornFill = Program.Add<Image>("Horn Bar");
        player.heartFill = Program.Add<Image>("Heart Bar");
        player.radiusStart = 2f;
        player.radiusEnd = 12f;

        creatureObject = new GameObject("Creature");
        // The creature starts 12 units along z, and Run reports its distance from the demon
        // through Distance.
        creatureObject.transform.localPosition = new Vector3(0f, 0f, 12f);
        creatureObject.AddComponent<CharacterController>();
        Transform creatureModel = new GameObject("Model").transform;
        creatureModel.SetParent(creatureObject.transform, false);
        // Model is the creature's child 0 and Face Layer is Model's child 1, so
        // GetChild(0).GetChild(1) in Run reaches the face animator.
        Program.Add<Animator>("Body Layer", creatureModel);
        Program.Add<Animator>("Face Layer", creatureModel);
        halo = new GameObject("Halo");
        halo.transform.SetParent(creatureObject.transform, false);
        evilEyes = new GameObject("Evil Eyes");
        evilEyes.transform.SetParent(creatureObject.transform, false);
        // The evil eyes start inactive and the halo active. They are the lists given as
        // stuffToEnable and stuffToDisable below.
        evilEyes.SetActive(false);
        Image drainBar = Program.Add<Image>("Drain Bar", creatureObject.transform);
        billboard = drainBar.gameObject.AddComponent<faceCamera>();
        creatureObject.AddComponent<checkIfDamaged>();

        creature = creatureObject.AddComponent<AIProperties>();
        creature.lifeTotal = 4;
        creature.speed = 0.05f;
        creature.MaxRandomDistance = 3f;
        creature.isFollow = true;
        creature.maxScaredDist = 5f;
        creature.canAttack = true;
        creature.attackRange = 6f;
        creature.reloadTime = 1.5f;
        // The drain bar is passed by reference, so Run reads the fill through creature.percentage.
        creature.percentage = drainBar;
        creature.attackPS = new GameObject("Attack Lightning");
        creature.attackPS.transform.SetParent(creatureObject.transform, false);
        // The attack lightning starts inactive, and Run prints its activeSelf after the creature's
        // approach.
        creature.attackPS.SetActive(false);
        // The clips carry only names, which Run prints as the creature's voice.
        creature.startAudio = new AudioClip { name = "entrance line" };
        creature.midAudio = new AudioClip { name = "three lives line" };
        creature.endAudio = new AudioClip { name = "one life line" };
        creature.evilAudio = new AudioClip { name = "evil line" };
        creature.attackAudio = new AudioClip { name = "attack cry" };
        creature.stuffToEnable = new[] { evilEyes };
        creature.stuffToDisable = new[] { halo };
        creature.goodAnim = "Greet";
        creature.evilAnim = "Evil";
        creature.attackAnim = "Attack";
    }

    /// <summary>The Attack clip's events, sent at the moments the clip would.</summary>
    public void PlayAttackClip()
    {
        // The three events go in order, with 0.2 s between the first two and 0.1 s before the
        // last: 0.3 s in all, or 15 frames.
        demon.SendMessage("setShadowTimeStart");
        Program.RunFor(0.2f);
        demon.SendMessage("playLightning");
        Program.RunFor(0.1f);
        demon.SendMessage("setShadowTime");
    }

    /// <summary>
    /// This measures between world positions, so it is valid wherever either object has moved.
    /// </summary>
    public float Distance => Vector3.Distance(demon.transform.position, creatureObject.transform.position);

    public static void Run()
    {
        DemonScene s = Load();
        Program.RunFor(0.5f);
        // After 25 frames, Start has run on every behaviour.
        Console.WriteLine($"start: lives {PlayerMovement.lives}, heart bar {s.player.heartFill.fillAmount}, horn bar {s.player.hornFill.fillAmount}, mask radius {s.mask.radius}");

        // Axes persist across frames until set again, so the demon gets 0.5 s of forward input.
        Input.SetAxis("Vertical", 1f);
        Program.RunFor(0.5f);
        Console.WriteLine($"walk: demon at {s.demon.transform.position}, Walk {s.model.GetInteger("Walk")}, walking sound {s.player.walking.isPlaying}");
        // The axis goes back to 0 for one frame, which shows whether the walk parameter and
        // walking sound reset.
        Input.SetAxis("Vertical", 0f);
        Engine.Frame(0.02f);
        Console.WriteLine($"stop: Walk {s.model.GetInteger("Walk")}, walking sound {s.player.walking.isPlaying}");

        // The mouse axes stay set for exactly one frame.
        Input.SetAxis("Mouse X", 10f);
        Input.SetAxis("Mouse Y", 2f);
        Engine.Frame(0.02f);
        Input.SetAxis("Mouse X", 0f);
        Input.SetAxis("Mouse Y", 0f);
        Console.WriteLine($"mouse look: demon yaw {s.demon.transform.eulerAngles.y:0.0}, camera pitch {s.cam.transform.eulerAngles.x:0.0}");
        // Rotating the forward axis by the camera's rotation gives its view direction, printed
        // next to the direction towards the demon for comparison.
        Vector3 camForward = s.cam.transform.rotation * Vector3.forward;
        Vector3 toDemon = (s.demon.transform.position - s.cam.transform.position).normalized;
        Console.WriteLine($"camera aim: forward {camForward}, towards the demon {toDemon}");
        Console.WriteLine($"billboard: forward {s.billboard.transform.rotation * Vector3.forward}, towards the camera {(s.cam.transform.position - s.billboard.transform.position).normalized}");

        // This runs at most 200 frames (4 s) and stops as soon as the static lives leaves 3. One
        // extra frame follows.
        for (int i = 0; i < 200 && PlayerMovement.lives == 3; i++)
            Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        Console.WriteLine($"creature: {s.Distance:0.00} from the demon, lives {PlayerMovement.lives}, heart bar {s.player.heartFill.fillAmount}, " +
            $"screen shake {s.demon.GetComponent<Animator>().GetState(1)}, attack lightning {s.creature.attackPS.activeSelf}, " +
            $"voice {s.creatureObject.GetComponents<AudioSource>()[0].clip?.name} / {s.creatureObject.GetComponents<AudioSource>()[1].clip?.name}");
        Console.WriteLine($"hit flash: {s.demon.GetComponent<SkinnedMeshRenderer>().materials[0].name}");
        Program.RunFor(0.3f);
        Console.WriteLine($"hit flash after 0.3 s more: {s.demon.GetComponent<SkinnedMeshRenderer>().materials[0].name}");

        // Jump is held for a single frame and then released.
        Input.SetButton("Jump", true);
        Engine.Frame(0.02f);
        Input.SetButton("Jump", false);
        Console.WriteLine($"attack: sound {s.player.attackSound.isPlaying}, state {s.demon.GetComponent<Animator>().GetState(0)}, trigger {s.model.IsTriggerSet("attack")}");
        // These are the same three events as PlayAttackClip, sent one by one so the mask can be
        // printed between them.
        s.demon.SendMessage("setShadowTimeStart");
        Program.RunFor(0.1f);
        Console.WriteLine($"mask opening: radius {s.mask.radius:0.00}, horn bar {s.player.hornFill.fillAmount:0.00}");
        Program.RunFor(0.1f);
        // The global is written in the mask's Update. Frame runs coroutines after Update, so the
        // global holds the radius as of that Update.
        Console.WriteLine($"mask open: radius {s.mask.radius:0.00}, shader radius {Shader.GetGlobalFloat("_MaskRadius"):0.00}");
        s.demon.SendMessage("playLightning");
        Program.RunFor(0.1f);
        Console.WriteLine($"lightning: hitframe {PlayerMovement.hitframe}, area lightning {s.player.PSArea.activeSelf}, creature lives {s.creature.livesLeft}, drain bar {s.creature.percentage.fillAmount}");
        s.demon.SendMessage("setShadowTime");
        Program.RunFor(0.2f);
        Console.WriteLine($"mask closing: radius {s.mask.radius:0.00}, hitframe {PlayerMovement.hitframe}");
        Program.RunFor(0.2f);
        Console.WriteLine($"mask closed: radius {s.mask.radius:0.00}, area lightning {s.player.PSArea.activeSelf}, horn bar {s.player.hornFill.fillAmount:0.00}");
        // This is 150 frames for the horn bar to refill.
        Program.RunFor(3f);
        Console.WriteLine($"horn refilled: {s.player.hornFill.fillAmount:0.00}");

        // Each round is the 0.3 s clip plus 0.4 s more, or 0.7 s, repeated until the creature has
        // no lives left.
        while (s.creature.livesLeft > 0)
        {
            s.PlayAttackClip();
            Program.RunFor(0.4f);
        }
        Console.WriteLine($"creature drained: lives {s.creature.livesLeft}, drain bar {s.creature.percentage.fillAmount}, evil eyes {s.evilEyes.activeSelf}, halo {s.halo.activeSelf}, " +
            $"face {s.creatureObject.transform.GetChild(0).GetChild(1).GetComponent<Animator>().GetState(0)}, player lives {PlayerMovement.lives}, heart bar {s.player.heartFill.fillAmount}");

        // A pressed key lasts only one frame. A load requested in a frame waits until that frame
        // ends, and the rebuilt behaviours get Start on the next frame, hence two frames.
        Input.PressKey(KeyCode.R);
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        // Current is read rather than s, since s still holds the unloaded objects.
        Console.WriteLine($"R: level {Application.loadedLevel} reloaded, lives {PlayerMovement.lives}, heart bar {Current.player.heartFill.fillAmount}, creature lives {Current.creature.livesLeft}");
    }
}
