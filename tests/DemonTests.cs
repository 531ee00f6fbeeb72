/*
 * Play-tests for the demon scene: each test loads a fresh scene, drives it through input, static
 * PlayerMovement fields and SendMessage calls that stand for animation events, and advances time
 * one 0.02-second frame at a time with Engine.Frame or for a span with Program.RunFor. The
 * assertions pin down the camera rig, walking, the attack's mask ramp and lightning window, the
 * horn and heart bars, and the creature's follow, attack and dialogue. Several tests first run one
 * frame so the scripts have started before the state under test is changed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DemonTests : SceneTest
{
    readonly DemonScene s;

    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own freshly loaded scene.
    /// </summary>
    public DemonTests()
    {
        s = DemonScene.Load();
    }

    /// <summary>
    /// The stub Transform exposes right but no forward, so the forward axis comes from turning +z
    /// by the world rotation.
    /// </summary>
    Vector3 Forward(Transform t) => t.rotation * Vector3.forward;

    /// <summary>
    /// The creature keeps still at distance from the demon, which stays on the ground, until the
    /// demon's start-up mask ramp, which clears hitframe, has ended.
    /// </summary>
    void PlaceCreature(float distance, float speed = 0f)
    {
        // Gravity and the creature's speed are zeroed so that the 0.1-second wait leaves the demon
        // on the ground and the creature exactly where it was put; the wanted speed is only
        // restored afterwards.
        s.player.gravity = 0f;
        s.creature.canAttack = false;
        s.creature.speed = 0f;
        s.creatureObject.transform.position = new Vector3(0f, 0f, distance);
        Program.RunFor(0.1f);
        s.creature.speed = speed;
    }

    [Fact]
    public void CameraAimsAtTheDemonAndTheBillboardFacesTheCamera()
    {
        s.demon.transform.position = new Vector3(3f, 0f, 1f);
        Engine.Frame(0.02f);
        Transform cam = s.cam.transform;
        // The camera's forward must point at the demon, while the billboard's forward must point
        // from the billboard back towards the camera.
        AssertNear((s.demon.transform.position - cam.position).normalized, Forward(cam));
        AssertNear((cam.position - s.billboard.transform.position).normalized, Forward(s.billboard.transform));
    }

    [Fact]
    public void MouseYawsTheDemonAndPitchesTheCamera()
    {
        Engine.Frame(0.02f);
        float pitch = s.cam.transform.eulerAngles.x;
        Input.SetAxis("Mouse X", 10f);
        Input.SetAxis("Mouse Y", 2f);
        Engine.Frame(0.02f);
        // The expected values trace a factor of 3: a Mouse X of 10 gives a 30-degree yaw and a
        // Mouse Y of 2 lowers the pitch by 6 degrees, while the camera stays 8.544 from the demon.
        Assert.Equal(30f, s.demon.transform.eulerAngles.y, 2);
        Assert.Equal(pitch - 6f, s.cam.transform.eulerAngles.x, 2);
        Assert.Equal(8.544f, Vector3.Distance(s.cam.transform.position, s.demon.transform.position), 2);
    }

    [Fact]
    public void PitchIsRefusedInsideTheBand()
    {
        Engine.Frame(0.02f);
        float pitch = s.cam.transform.eulerAngles.x;
        Input.SetAxis("Mouse Y", -20f);
        Engine.Frame(0.02f);
        // A Mouse Y of -20 would raise the pitch by 60 degrees and is refused outright rather than
        // clamped, so the pitch does not change.
        Assert.Equal(pitch, s.cam.transform.eulerAngles.x, 2);
        Input.SetAxis("Mouse Y", 10f);
        Engine.Frame(0.02f);
        // A Mouse Y of 10 lowers the pitch by 30 degrees; because eulerAngles are kept in [0,
        // 360), a result below zero reads as 360 more.
        Assert.Equal(pitch - 30f + 360f, s.cam.transform.eulerAngles.x, 2);
    }

    [Fact]
    public void DemonWalksAlongItsFacingWithTheFall()
    {
        s.creatureObject.SetActive(false);
        Engine.Frame(0.02f);
        s.demon.transform.Rotate(0f, 90f, 0f);
        Vector3 start = s.demon.transform.position;
        Input.SetAxis("Vertical", 1f);
        Engine.Frame(0.02f);
        // A 90-degree yaw turns forward (+z) into +x, so one frame at 6 units a second moves 0.12
        // along x, and the fall adds a drop of 20 × 0.02 × 0.02 = 0.008.
        AssertNear(start + new Vector3(6f * 0.02f, -20f * 0.02f * 0.02f, 0f), s.demon.transform.position);
        Assert.Equal(1, s.model.GetInteger("Walk"));
        Assert.True(s.player.walking.isPlaying);
        Input.SetAxis("Vertical", -1f);
        Engine.Frame(0.02f);
        Assert.Equal(-1, s.model.GetInteger("Walk"));
        Input.SetAxis("Vertical", 0f);
        Engine.Frame(0.02f);
        Assert.Equal(0, s.model.GetInteger("Walk"));
        Assert.False(s.player.walking.isPlaying);
    }

    [Fact]
    public void AttackOpensTheMaskShowsTheLightningAndClosesIt()
    {
        s.creatureObject.SetActive(false);
        // Half a second lets the start-up mask ramp end, so the radius begins at zero.
        Program.RunFor(0.5f);
        Assert.Equal(0f, s.mask.radius);
        Input.SetButton("Jump", true);
        Engine.Frame(0.02f);
        Input.SetButton("Jump", false);
        Assert.True(s.player.attackSound.isPlaying);
        Assert.Equal("Attack", s.demon.GetComponent<Animator>().GetState(0));
        Assert.True(s.model.IsTriggerSet("attack"));

        // SendMessage calls stand in for the animation events that would fire these methods during
        // the attack clip.
        s.demon.SendMessage("setShadowTimeStart");
        Program.RunFor(0.12f);
        Assert.Equal(7f, s.mask.radius, 3);
        Assert.Equal(7f, Shader.GetGlobalFloat("_MaskRadius"), 3);
        // The horn is spent by the attack, so its fill is close to zero at this point.
        Assert.InRange(s.player.hornFill.fillAmount, 0f, 0.04f);
        Program.RunFor(0.1f);
        Assert.InRange(s.mask.radius, 11f, 12f);

        s.demon.SendMessage("playLightning");
        Assert.True(PlayerMovement.hitframe);
        Assert.True(s.player.PSArea.activeSelf);
        Program.RunFor(0.1f);
        s.demon.SendMessage("setShadowTime");
        Program.RunFor(0.1f);
        // After 0.1 s of closing, the radius is expected at 12 − 0.6 × 4 = 9.6, and the lightning
        // window has already shut.
        Assert.Equal(12f - 0.6f * 4f, s.mask.radius, 3);
        Assert.False(PlayerMovement.hitframe);
        Assert.True(s.player.PSArea.activeSelf);
        Program.RunFor(0.3f);
        Assert.Equal(0f, s.mask.radius);
        Assert.False(s.player.PSArea.activeSelf);
    }

    [Fact]
    public void HornRefillsOverDelayMaxAndOnlyAFullHornAttacks()
    {
        s.creatureObject.SetActive(false);
        Engine.Frame(0.02f);
        s.demon.SendMessage("setShadowTimeStart");
        Program.RunFor(1.5f);
        // Half a horn after 1.5 s, checked to one decimal, means the refill takes about three
        // seconds.
        Assert.Equal(0.5f, s.player.hornFill.fillAmount, 1);
        Input.SetButton("Jump", true);
        // Jump stays held from here on, so the attack fires only once the horn is full, which is
        // within the next 1.6 s.
        Engine.Frame(0.02f);
        Assert.False(s.player.attackSound.isPlaying);
        Program.RunFor(1.6f);
        Assert.True(s.player.attackSound.isPlaying);
        s.player.attackSound.Stop();
        Engine.Frame(0.02f);
        Assert.False(s.player.attackSound.isPlaying);
        Assert.InRange(s.player.hornFill.fillAmount, 0f, 0.1f);
    }

    [Fact]
    public void HeartBarShowsTheLivesClampedToThree()
    {
        s.creatureObject.SetActive(false);
        Engine.Frame(0.02f);
        // The fill is not linear in lives: 2 gives 0.6, 1 gives 0.36, 0 gives 0 and 3 gives 1.
        foreach ((int lives, float fill) in new[] { (2, 0.6f), (1, 0.36f), (0, 0f), (3, 1f) })
        {
            PlayerMovement.lives = lives;
            Engine.Frame(0.02f);
            Assert.Equal(fill, s.player.heartFill.fillAmount);
        }
        PlayerMovement.lives = 1;
        Engine.Frame(0.02f);
        PlayerMovement.lives = 5;
        Engine.Frame(0.02f);
        // Five lives are clamped to three in the frame that sees them, and the bar shows this only
        // one frame later.
        Assert.Equal(3, PlayerMovement.lives);
        Engine.Frame(0.02f);
        Assert.Equal(1f, s.player.heartFill.fillAmount);
    }

    [Fact]
    public void RReloadsTheLevelWithThreeLives()
    {
        Engine.Frame(0.02f);
        PlayerMovement.lives = 1;
        Input.PressKey(KeyCode.R);
        Engine.Frame(0.02f);
        // Pressing R reloads the level, so DemonScene.Current becomes a new scene whose demon
        // carries the Player tag.
        Assert.NotSame(s, DemonScene.Current);
        Assert.Same(DemonScene.Current.demon, GameObject.FindGameObjectWithTag("Player"));
        Engine.Frame(0.02f);
        Assert.Equal(3, PlayerMovement.lives);
        Assert.Equal(1f, DemonScene.Current.player.heartFill.fillAmount);
    }

    [Fact]
    public void LightningCostsACreatureInReachOneLifeAWindow()
    {
        PlaceCreature(8f);
        Engine.Frame(0.02f);
        s.demon.SendMessage("playLightning");
        Program.RunFor(0.2f);
        // One lightning window costs a single life even though it stays open for 0.2 s.
        Assert.Equal(3, s.creature.livesLeft);
        Assert.Equal(0.25f, s.creature.percentage.fillAmount);
        s.demon.SendMessage("setShadowTime");
        // The window has to close (hitframe false) before a second playLightning can open a new
        // one and take another life.
        Program.RunFor(0.4f);
        Assert.False(PlayerMovement.hitframe);
        s.demon.SendMessage("playLightning");
        Engine.Frame(0.02f);
        Assert.Equal(2, s.creature.livesLeft);
    }

    [Fact]
    public void LightningReachesTenHorizontallyWhateverTheHeight()
    {
        PlaceCreature(0f);
        s.creatureObject.transform.position = new Vector3(0f, 30f, 10f);
        Engine.Frame(0.02f);
        PlayerMovement.hitframe = true;
        Engine.Frame(0.02f);
        // The creature stands 10 away horizontally but 30 up, and it still loses a life because
        // height is ignored.
        Assert.Equal(3, s.creature.livesLeft);
        PlayerMovement.hitframe = false;
        Engine.Frame(0.02f);
        // This position is √(6² + 8.1²) ≈ 10.08 away horizontally, just out of reach, so the lives
        // stay at 3; the frame with hitframe false in between starts a new window.
        s.creatureObject.transform.position = new Vector3(6f, 0f, 8.1f);
        PlayerMovement.hitframe = true;
        Engine.Frame(0.02f);
        Assert.Equal(3, s.creature.livesLeft);
    }

    [Fact]
    public void DrainingACreatureGivesThePlayerAHeart()
    {
        PlaceCreature(8f);
        Engine.Frame(0.02f);
        PlayerMovement.lives = 2;
        s.creature.livesLeft = 1;
        PlayerMovement.hitframe = true;
        Engine.Frame(0.02f);
        Assert.Equal(0, s.creature.livesLeft);
        // Draining the creature's last life raises the player from 2 lives to 3.
        Assert.Equal(3, PlayerMovement.lives);
    }

    [Fact]
    public void CreatureAttacksInRangeAfterAFullReload()
    {
        Engine.Frame(0.02f);
        // The loop waits up to 200 frames (4 s) for the creature to approach and land its first
        // hit.
        for (int i = 0; i < 200 && PlayerMovement.lives == 3; i++)
            Engine.Frame(0.02f);
        Assert.Equal(2, PlayerMovement.lives);
        Assert.InRange(s.Distance, 4f, 6f);
        Assert.Equal("Screenshake", s.demon.GetComponent<Animator>().GetState(1));
        Assert.True(s.creature.attackPS.activeSelf);
        Assert.Contains("attack cry", s.creatureObject.GetComponents<AudioSource>().Select(a => a.clip?.name));
        Assert.Equal("Attack", s.creatureObject.transform.GetChild(0).GetChild(0).GetComponent<Animator>().GetState(0));
        Engine.Frame(0.02f);
        Assert.All(s.demon.GetComponent<SkinnedMeshRenderer>().materials, m => Assert.Same(s.hitFlash.single, m));
        Engine.Frame(0.02f);
        // The heart bar catches up with the lost life one frame after the hit.
        Assert.Equal(0.6f, s.player.heartFill.fillAmount);

        Program.RunFor(1.4f);
        Assert.Equal(2, PlayerMovement.lives);
        Program.RunFor(0.2f);
        // The next hit lands between 1.4 and 1.6 s after the first.
        Assert.Equal(1, PlayerMovement.lives);
    }

    [Fact]
    public void CreatureHoldsInItsDeadBandApproachesOutsideAndFleesInside()
    {
        PlaceCreature(5.5f, speed: 0.05f);
        Program.RunFor(0.2f);
        // At 5.5 the creature holds its place; at 8 it closes by one 0.05 step, and at 3 it backs
        // off by one step.
        Assert.Equal(5.5f, s.Distance, 4);
        s.creatureObject.transform.position = new Vector3(0f, 0f, 8f);
        Engine.Frame(0.02f);
        Assert.Equal(7.95f, s.Distance, 4);
        s.creatureObject.transform.position = new Vector3(0f, 0f, 3f);
        Engine.Frame(0.02f);
        Assert.Equal(3.05f, s.Distance, 4);
    }

    [Fact]
    public void CreatureWandersOnAHorizontalHeading()
    {
        PlaceCreature(30f, speed: 0.05f);
        s.creature.isFollow = false;
        Engine.Frame(0.02f);
        Vector3 before = s.creatureObject.transform.position;
        Engine.Frame(0.02f);
        Vector3 step = s.creatureObject.transform.position - before;
        // Wandering moves by no more than one 0.05 step, and the step stays exactly level.
        Assert.InRange(step.magnitude, 1e-4f, 0.05f);
        Assert.Equal(0f, step.y);
    }

    [Fact]
    public void CreatureSpeaksItsLinesAndTurnsEvilAtZero()
    {
        PlaceCreature(8f);
        Engine.Frame(0.02f);
        AudioSource[] voices = s.creatureObject.GetComponents<AudioSource>();
        Assert.Contains("entrance line", voices.Select(a => a.clip?.name));
        Assert.Equal("Greet", s.creatureObject.transform.GetChild(0).GetChild(0).GetComponent<Animator>().GetState(0));
        foreach ((int lives, string line) in new[] { (3, "three lives line"), (1, "one life line"), (0, "evil line") })
        {
            s.creature.livesLeft = lives;
            Engine.Frame(0.02f);
            Assert.Contains(line, voices.Select(a => a.clip?.name));
        }
        // At zero lives the creature turns evil: its evil eyes show, the halo hides, a second
        // child model plays Evil, and the percentage bar is full.
        Assert.True(s.evilEyes.activeSelf);
        Assert.False(s.halo.activeSelf);
        Assert.Equal("Evil", s.creatureObject.transform.GetChild(0).GetChild(1).GetComponent<Animator>().GetState(0));
        Assert.Equal(1f, s.creature.percentage.fillAmount);
    }

    [Fact]
    public void HitFlashSwapsEveryMaterialForThreeTenths()
    {
        s.creatureObject.SetActive(false);
        Engine.Frame(0.02f);
        Material[] original = s.demon.GetComponent<SkinnedMeshRenderer>().materials;
        s.hitFlash.changeReady = true;
        Engine.Frame(0.02f);
        Assert.False(s.hitFlash.changeReady);
        Assert.All(s.demon.GetComponent<SkinnedMeshRenderer>().materials, m => Assert.Same(s.hitFlash.single, m));
        Assert.Equal(original.Length, s.demon.GetComponent<SkinnedMeshRenderer>().materials.Length);
        Program.RunFor(0.28f);
        // After 0.28 s (0.30 s counting the frame that started it) the flash material is still in
        // place; 0.04 s later the original array instance is back.
        Assert.Same(s.hitFlash.single, s.demon.GetComponent<SkinnedMeshRenderer>().materials[0]);
        Program.RunFor(0.04f);
        Assert.Same(original, s.demon.GetComponent<SkinnedMeshRenderer>().materials);
    }
}
