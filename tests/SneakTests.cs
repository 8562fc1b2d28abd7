/*
 * Drives the sneak game's scripts through small scenes built with the Scene helpers: the round
 * controller and its ad banner, the player's gun, zombies that wake, chase and bite, noisy
 * objects, locker and vase triggers, guards and doors. Each test creates only the objects the
 * scripts need, then steps frames of fixed length. It checks what the scripts leave behind, such
 * as cash, kills and sound level on the controller, health values, destroyed objects, and where
 * bodies and doors end up. Shot holds Fire1 for one frame and releases it on the next, so each
 * shot takes two frames.
 */
using UnityEngine;
using Xunit;

public class SneakTests : Scene
{
    // The player's walk, as its controller would move it each frame.
    class Walker : MonoBehaviour
    {
        /// <summary>
        /// Offset passed to CharacterController.Move on every Update; a test changes it between
        /// steps to steer the player, and Vector3.zero leaves the player standing.
        /// </summary>
        public Vector3 step;
        void Update() => GetComponent<CharacterController>().Move(step);
    }

    static TheSneakGameController Round()
    {
        // Controller creates adMobObject before the GameController so the controller can find it
        // by name; adMobScript is added afterwards, and J20 reads its bannerView after the first
        // step.
        var g = Controller<TheSneakGameController>("adMobObject");
        GameObject.Find("adMobObject").AddComponent<adMobScript>();
        g.restartScreen = Make("restartScreen");
        // The restart screen starts hidden so a test can tell when the controller turns it on at
        // game over.
        g.restartScreen.SetActive(false);
        g.blood = Make("BloodScreen");
        return g;
    }

    static GameObject Player(Vector3 at)
    {
        GameObject p = Make("Player", typeof(CharacterController));
        p.tag = "Player";
        p.transform.position = at;
        return p;
    }

    static sneakautoWalk Zombie(Vector3 at)
    {
        GameObject z = Body("Enemy", at, typeof(Animator), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(sneakautoWalk));
        // MainMesh/python/hips matches the ragdoll's path; tests read MainMesh's active flag to
        // tell whether the zombie is awake.
        Chain(z, "MainMesh", "python", "hips");
        return z.GetComponent<sneakautoWalk>();
    }

    static SneakPlayerScript Shooter()
    {
        var s = Gun<SneakPlayerScript>(new Vector3(0, 1, 0));
        s.mobile = false;
        return s;
    }

    static moveGuard Guard(Vector3 at)
    {
        GameObject g = Box("Guard", at, false, typeof(Rigidbody), typeof(moveGuard));
        g.tag = "Enemy";
        // With gravity off, the guard stays at y 0 while moveGuard drives it at speed 10.
        g.rigidbody.useGravity = false;
        g.GetComponent<moveGuard>().speed = 10;
        return g.GetComponent<moveGuard>();
    }

    static void Shot()
    {
        Input.SetButton("Fire1", true);
        Step();
        Input.SetButton("Fire1", false);
        Step();
    }

    static doorGuardCollide Door(Vector3 at) => Box("Door", at, false, typeof(Renderer), typeof(doorGuardCollide)).GetComponent<doorGuardCollide>();

    /// <summary>
    /// AudioSource.PlayClipAtPoint creates an object named One shot audio; this returns that
    /// object's clip, or null while none exists.
    /// </summary>
    static AudioClip OneShot() => GameObject.Find("One shot audio")?.GetComponent<AudioSource>().clip;

    [Fact]
    public void J20_SneakRound()
    {
        var g = Round();
        Step();
        var banner = GameObject.Find("adMobObject").GetComponent<adMobScript>().bannerView;
        // The first step turns isVR back on after the Scene constructor cleared it, and loads the
        // banner without showing it.
        Assert.True(TheSneakGameController.isVR);
        Assert.True(banner.Loaded);
        Assert.False(banner.Shown);
        g.cashValue = 3;
        g.soundLevel = 2;
        Step();
        // The value, the sound level and an empty box are each drawn exactly twice.
        Assert.Equal(2, Drawn("TextField", "Value:3"));
        Assert.Equal(2, Drawn("TextField", "sound:2"));
        Assert.Equal(2, Drawn("Box", ""));
        // Game over shows the banner and the restart screen; once both are hidden by hand, another
        // step must not bring them back.
        g.GameOver = true;
        Step();
        Assert.True(banner.Shown);
        Assert.True(g.restartScreen.activeSelf);
        banner.Hide();
        g.restartScreen.SetActive(false);
        Step();
        Assert.False(banner.Shown || g.restartScreen.activeSelf);
    }

    [Fact]
    public void J21_SneakGun()
    {
        var g = Round();
        var gun = Shooter();
        gun.gorePreFab = Prefab("Gore");
        gun.gameObject.AddComponent<CharacterController>();
        Body("Valuable", new Vector3(0, 1, 3));
        Body("Valuable", new Vector3(0, 1, 4));
        var z = Zombie(new Vector3(0, 1, 6));
        Step();
        z.health = 14;
        // The first two shots take the Valuable bodies at z 3 and then z 4, nearest first, and
        // each adds 1 to cashValue.
        Shot();
        Shot();
        Assert.Equal(2, g.cashValue);
        Assert.Null(GameObject.Find("Valuable"));
        // Each hit takes 10 health: 14 drops to 4 with no gore yet, and the fourth shot drives it
        // below zero and destroys the zombie.
        Shot();
        Assert.Equal(4, z.health);
        Assert.Null(GameObject.Find("Gore(Clone)"));
        Shot();
        Assert.False(z);
        Assert.NotNull(GameObject.Find("Gore(Clone)"));
        // zombieCount started at 0, so one kill leaves it at -1; the ragdoll's hips fly along the
        // shot's +z at 50.
        Assert.Equal((1, -1), (g.kills, g.zombieCount));
        Assert.Equal(50, GameObject.Find("RagDoll(Clone)").transform.Find("MainMesh/python/hips").rigidbody.velocity.z, 3);
    }

    [Fact]
    public void J22_SneakZombie()
    {
        var g = Round();
        GameObject p = Player(new Vector3(0, 0, 5));
        var z = Zombie(Vector3.zero);
        // Kinematic with no gravity and a half-size box, so only the zombie's script moves it.
        z.rigidbody.isKinematic = z.rigidbody.useGravity = false;
        z.GetComponent<BoxCollider>().size = Vector3.one / 2;
        int loaded = -1;
        // Scene loads are recorded rather than run; -1 means no load has happened yet.
        Host.sceneLoader = n => loaded = n;
        Step();
        var anim = z.GetComponent<Animator>();
        // With the player 5 ahead and nothing in between, the first step wakes the mesh and starts
        // the chase, the Rage flag and noise3; Speed reaches chaseSpeed one step later.
        Assert.True(z.transform.Find("MainMesh").gameObject.activeSelf);
        Assert.True(z.chaser && anim.GetBool("Rage") && z.noise3.isPlaying);
        Step();
        Assert.Equal(z.chaseSpeed, anim.GetFloat("Speed"));
        // The bite comes once the zombie has passed z 3.9 toward the player at z 5; it shows the
        // blood screen and plays both bite sounds.
        Until(() => g.playerHealth < 10);
        Assert.True(z.transform.position.z > 3.9f);
        Assert.True(g.blood.activeSelf && z.noiseBite.isPlaying && g.hurtSound.isPlaying);
        // Scene 0 is loaded on the ninth frame after the bite, not the eighth.
        Step(8);
        Assert.Equal(-1, loaded);
        Step();
        Assert.Equal(0, loaded);
    }

    [Fact]
    public void J23_Noise()
    {
        var g = Round();
        GameObject p = Player(new Vector3(0, 0, 1));
        p.AddComponent<noisyObjectScript>();
        var walk = p.AddComponent<Walker>();
        // The crate at z 2 is solid and spans z 1.5 to 2.5; the bottles are a trigger at (3,0,1);
        // both are tagged noisyObject.
        Box("Crate", new Vector3(0, 0, 2)).tag = "noisyObject";
        Box("Bottles", new Vector3(3, 0, 1), true).tag = "noisyObject";
        Step();
        Assert.Equal(0, g.soundLevel);
        // Two frames of 0.5 toward the crate raise soundLevel from 0 to 2.
        walk.step = new Vector3(0, 0, 0.5f);
        Step(2);
        Assert.Equal(2, g.soundLevel);
        // One move of 3 along x and back 0.5 along z takes the player toward the bottles; three
        // still frames later the level is 3.
        walk.step = new Vector3(3, 0, -0.5f);
        Step();
        walk.step = Vector3.zero;
        Step(3);
        Assert.Equal(3, g.soundLevel);
        // With objectExtraNoisy set, three more frames take the level from 3 to 6.
        p.GetComponent<noisyObjectScript>().objectExtraNoisy = true;
        Step(3);
        Assert.Equal(6, g.soundLevel);
    }

    [Fact]
    public void J24_LockerAndVase()
    {
        Round();
        GameObject locker = Make("Locker", typeof(AudioSource), typeof(Animation)), vase = Make("Vase", typeof(AudioSource), typeof(Rigidbody));
        locker.audio.clip = new AudioClip();
        vase.audio.clip = new AudioClip();
        vase.rigidbody.useGravity = false;
        Box("LockerTrigger", new Vector3(0, 0, 5), true, typeof(TriggerLocker)).GetComponent<TriggerLocker>().lockerPosition = locker;
        GameObject vt = Box("VaseTrigger", new Vector3(0, 0, 10), true, typeof(TriggerVase));
        vt.GetComponent<TriggerVase>().vasePosition = vase;
        vt.transform.Rotate(0, 90, 0);
        // A body tagged Cat passes through both triggers; neither trigger plays a clip, opens the
        // locker or moves the vase.
        GameObject cat = Body("Cat", new Vector3(0, 0, 7.5f));
        Step();
        cat.transform.position = new Vector3(0, 0, 5);
        Step();
        cat.transform.position = new Vector3(0, 0, 10);
        Step();
        Assert.Null(OneShot());
        Assert.False(locker.animation.isPlaying);
        Assert.Equal(Vector3.zero, vase.rigidbody.velocity);
        Object.Destroy(cat);
        // Once a Player enters the locker trigger, the locker's clip plays as a one-shot along
        // with its Open animation.
        GameObject p = Player(new Vector3(0, 0, 5));
        Step();
        Assert.Same(locker.audio.clip, OneShot());
        Assert.True(locker.animation.IsPlaying("Open"));
        p.transform.position = new Vector3(0, 0, 10);
        Step(50); // the locker's one-shot is over
        Assert.Same(vase.audio.clip, OneShot());
        Assert.True((vase.rigidbody.velocity - new Vector3(0, 15, -10)).magnitude < 1e-4f);
    }

    [Fact]
    public void J25_GuardDoor()
    {
        // The door at z 3 stands between guard a at z 0, which faces +z, and guard b at z 6, which
        // is turned to face -z.
        var door = Door(new Vector3(0, 0, 3));
        moveGuard a = Guard(Vector3.zero), b = Guard(new Vector3(0, 0, 6));
        b.transform.Rotate(0, 180, 0);
        // Within 12 frames each guard has turned around, and a then moves toward -z.
        Step(12);
        Assert.True(a.transform.forward.z < -0.99f && b.transform.forward.z > 0.99f);
        float z = a.transform.position.z;
        Step();
        Assert.True(a.transform.position.z < z);
        // OpenDoor lifts the door to y 3 within five frames and hides it; CloseDoor brings it back
        // to y 0 and shows it again.
        door.OpenDoor();
        Step(5);
        Assert.Equal(3, door.transform.position.y, 4);
        Assert.False(door.renderer.enabled);
        door.CloseDoor();
        Step(5);
        Assert.Equal(0, door.transform.position.y, 4);
        Assert.True(door.renderer.enabled);
    }

    [Fact]
    public void ValuableIsTakenWithItsBody()
    {
        var g = Round();
        var gun = Shooter();
        // A Valuable with a box but no Rigidbody is hit but not taken: cash stays 0, the object
        // stays, and the beam stops at its near face, z 2.5.
        GameObject painting = Box("Valuable", new Vector3(0, 1, 3));
        painting.tag = "Valuable";
        Step();
        Shot();
        Assert.Equal(0, g.cashValue);
        Assert.True(painting);
        Assert.Equal(2.5f, gun.GetComponent<LineRenderer>().GetPosition(1).z, 4);
        // The second Valuable is a kinematic Rigidbody whose only collider is on its child Handle
        // at z 5; hitting the child takes the parent, adding 1 cash and destroying it.
        painting.SetActive(false);
        GameObject vase = Make("Vase", typeof(Rigidbody));
        vase.tag = "Valuable";
        vase.rigidbody.isKinematic = true;
        Box("Handle", new Vector3(0, 1, 5)).transform.parent = vase.transform;
        Shot();
        Assert.Equal(1, g.cashValue);
        Assert.False(vase);
    }

    [Fact]
    public void SneakGunTargetsAsInArena()
    {
        Round();
        Shooter();
        // The targets stand one behind another along the shot (cube at z 3, barrel at z 4, button
        // at z 5), so each shot clears the nearest one before the next is reached.
        GameObject cube = Body("CubeTarget", new Vector3(0, 1, 3), typeof(cubeScript)), barrel = Body("Barrel", new Vector3(0, 1, 4), typeof(explosion)),
            button = Body("Button", new Vector3(0, 1, 5), typeof(AudioSource), typeof(Renderer), typeof(buttonScript)), door = Make("ButtonDoor");
        cube.GetComponent<cubeScript>().health = 0;
        barrel.GetComponent<explosion>().explosionPreFab = Prefab("Burst");
        button.GetComponent<buttonScript>().door = door;
        Step();
        Shot();
        Assert.False(cube);
        Shot();
        Assert.False(barrel);
        Assert.NotNull(GameObject.Find("Burst(Clone)"));
        // Shooting the button raises its door to y 4 within three more frames.
        Shot();
        Step(3);
        Assert.Equal(4, door.transform.position.y, 4);
    }

    [Fact]
    public void ZombieBiteOutsideVREndsRound()
    {
        var g = Round();
        // With the player 0.9 ahead the zombie bites at once; outside VR a bite at health 1 leaves
        // 0 and shows the restart screen, and the controller itself remains.
        Player(new Vector3(0, 0, 0.9f));
        Zombie(Vector3.zero);
        Step();
        TheSneakGameController.isVR = false;
        g.playerHealth = 1;
        Step(2);
        Assert.Equal(0, g.playerHealth);
        Assert.True(g && g.restartScreen.activeSelf);
    }

    [Fact]
    public void ZombieFovConeAndSleep()
    {
        Round();
        // The zombie is at the origin, the player 5 away along -z, and a Level-tagged wall halfway
        // between them.
        GameObject p = Player(new Vector3(0, 0, -5)), wall = Box("Wall", new Vector3(0, 0, -2.5f));
        wall.tag = "Level";
        var z = Zombie(Vector3.zero);
        GameObject mesh = z.transform.Find("MainMesh").gameObject;
        // While the wall is in the way the mesh stays inactive; without the wall it wakes within
        // three frames but walks at normSpeed without chasing, and putting the wall back does not
        // put it to sleep.
        Step();
        Assert.False(mesh.activeSelf);
        wall.SetActive(false);
        Step(3);
        Assert.True(mesh.activeSelf);
        Assert.False(z.chaser);
        Assert.Equal(z.normSpeed, z.GetComponent<Animator>().GetFloat("Speed"));
        wall.SetActive(true);
        Step();
        Assert.True(mesh.activeSelf);
        wall.SetActive(false);
        // At (2.5, 0, -4.33), still 5 away but 30° off the -z line, the zombie chases; at distance
        // 41 its mesh is switched off.
        p.transform.position = new Vector3(2.5f, 0, -4.33f);
        Step();
        Assert.True(z.chaser);
        p.transform.position = new Vector3(0, 0, 41);
        Step();
        Assert.False(mesh.activeSelf);
    }

    [Fact]
    public void DoorSnapsBackToStart()
    {
        // After opening for one frame at openSpeed 1.1 and closing for two, the door must be back
        // at exactly its start height of 1.7, not below it.
        var door = Door(new Vector3(0, 1.7f, 3));
        door.openSpeed = 1.1f;
        Step();
        door.OpenDoor();
        Step();
        door.CloseDoor();
        Step(2);
        Assert.Equal(1.7f, door.transform.position.y);
    }
}
