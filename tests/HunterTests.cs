/*
 * Scene tests for the hunter game. Each builds a ZombieAlienHunter controller and the objects its
 * Awake looks up, places walkers, spawns, a gun or a UFO, then advances frames and checks counts,
 * kills, positions, animator values and which objects exist. The game field is set by Hunter or by
 * GunScene, so a test has to call one of them before it reads game. Shown reads the MainMesh child
 * that Walker<T> builds. Several tests replace Host.sceneLoader to record the level index that is
 * loaded after the player is hurt.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HunterTests : Scene
{
    /// <summary>
    /// Holds the controller for the running test; it is set by Hunter calls or by GunScene.
    /// </summary>
    ZombieAlienHunter game;

    // The hunter's GameController after the objects its Awake looks up.
    static ZombieAlienHunter Hunter(params string[] more) =>
        Controller<ZombieAlienHunter>(new[] { "restartScreen", "exitScreen", "DeathScreen", "BloodScreen", "Gun" }.Concat(more).ToArray());

    // name1..nameN, one unit apart along z from at.
    static void Spawns(string name, int n, Vector3 at)
    {
        // Numbering starts at 1. For example, Spawns("X", 3, at) makes X1, X2 and X3 at at plus 1,
        // 2 and 3 along z.
        for (int i = 1; i <= n; i++) Make(name + i).transform.position = at + V(0, 0, i);
    }

    // A walking enemy script T with its animator, body, sounds and MainMesh/Bip01/"Bip01 Pelvis".
    static GameObject Walker<T>(string tag, Vector3 at, float yaw = 0) where T : Component
    {
        // The four AudioSources belong to the enemy scripts; tests later check noise3 and
        // noiseBite playing.
        GameObject o = Box(tag, at, false, typeof(T), typeof(Animator), typeof(Rigidbody),
            typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
        o.tag = tag;
        o.transform.rotation = Quaternion.Euler(0, yaw, 0);
        // Chain returns "Bip01 Pelvis", and parent.parent of that is MainMesh, which gets the
        // Animation that J19 reads clips from.
        Chain(o, "MainMesh", "Bip01", "Bip01 Pelvis").transform.parent.parent.gameObject.AddComponent<Animation>();
        return o;
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    /// <summary>
    /// Z places objects at height 0.5, which is the gun's height in GunScene.
    /// </summary>
    static Vector3 Z(float z) => V(0, .5f, z);
    static GameObject Find(string name) => GameObject.Find(name);

    static bool Shown(GameObject o) => o.transform.Find("MainMesh").gameObject.activeSelf;

    // The hunter, a layer-8 floor, ZombieSpawn1..16 near x 20, and the gun at (0, .5, 0) looking
    // along +z, its Player holding a ZombieTarget box for the enemies to see.
    ZAHLaserScript GunScene()
    {
        game = Hunter();
        Floor();
        Spawns("ZombieSpawn", 16, V(20, 0, 0));
        game.femaleAlienPreFab = Prefab("Zombie");
        var gun = Gun<ZAHLaserScript>(Z(0));
        gun.gorePreFab = Prefab("Gore");
        Child(gun.gameObject, "ZombieTarget", typeof(BoxCollider));
        return gun;
    }

    [Fact]
    public void J15_HunterRound()
    {
        // Loading level 1 first means the later load of level 0 at level end shows up in
        // Application.loadedLevel.
        Host.LoadLevel(1);
        game = Hunter("Player");
        Spawns("ZombieSpawn", 16, V(0, 0, 10));
        Spawns("UFOSpawnPoint", 10, V(0, 30, 0));
        game.femaleAlienPreFab = Prefab("Alien");
        game.UFOPreFab = Prefab("UFO");
        game.ufoTimer = 55;
        Step();
        Assert.True(new[] { "restartScreen", "exitScreen", "DeathScreen", "BloodScreen" }.All(n => !Find(n)));
        Assert.True(game.Gun1.activeSelf);
        Assert.Equal(1, game.zombieCount);
        // The alien spawns are at z 11 through 26, 10 plus 1 to 16, so the first alien lands in
        // that range.
        Assert.InRange(Find("Alien(Clone)").transform.position.z, 11, 26);
        Assert.Equal(2, Drawn("TextField", "kills:0"));
        Assert.Equal(2, Drawn("Box", ""));
        Until(() => game.ufoCount == 1);
        Assert.Equal(30, Find("UFO(Clone)").transform.position.y);
        // Setting GameOver shows the death, restart and exit screens on the next frame and clears
        // the flag.
        game.GameOver = true;
        Step();
        Assert.True(game.deathScreen.activeSelf && game.restartScreen.activeSelf && game.exitScreen.activeSelf);
        Assert.False(game.GameOver);
        game.blood.SetActive(true);
        // A blood timer of 0.05 keeps the blood screen up for three frames and hides it on the
        // fourth. Meanwhile caughtInBeam raises the player 0.003.
        game.bloodTimer = 0.05f;
        game.caughtInBeam = true;
        Step(3);
        Assert.True(game.blood.activeSelf);
        Assert.Equal(0.003f, game.playerMain.transform.position.y, 5);
        Step();
        Assert.False(game.blood.activeSelf);
        // Once kills reach levelKills, the completion text is drawn, level 0 loads and the
        // controller is destroyed.
        game.kills = game.levelKills;
        Step();
        Assert.Equal(2, Drawn("TextArea", "  Level Complete\n\nLoading Next Level..."));
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(game);
    }

    [Fact]
    public void J16_HunterGun()
    {
        var gun = GunScene();
        game.playerGun = 1;
        game.zombieCount = 2;
        var alien = Walker<ZAHautoAlienWalk>("Alien", Z(2));
        var dog = Walker<ZombieDogScript>("ZombieDog", Z(4));
        var zombie = Walker<ZAHautoWalk>("Enemy", Z(6)).GetComponent<ZAHautoWalk>();
        GameObject starter = Body("Starter", Z(8));
        LineRenderer line = gun.GetComponent<LineRenderer>();
        Step();
        zombie.health = 15;
        gun.laserFire();
        Assert.True(line.enabled);
        // The beam stops at z 1.5, the near face of the alien's box at z 2, so the first hit finds
        // the nearest enemy.
        Assert.Equal(Z(1.5f), line.GetPosition(1));
        Step();
        Assert.False(line.enabled);
        // One shot destroys the alien, leaves gore and lowers alienCount to -1; the next shot
        // destroys the dog and lowers zombieCount.
        Assert.True(!alien && Find("Gore(Clone)") && game.alienCount == -1);
        gun.laserFire();
        Step();
        Assert.False(dog);
        Assert.Equal(1, game.zombieCount);
        gun.laserFire();
        Step();
        // A shot takes 10 health from the zombie, 15 to 5, and sets its lookAngle to 360; the
        // floor also gains a child.
        Assert.True(zombie.health == 5 && zombie.lookAngle == 360);
        Assert.True(Find("Floor").transform.GetComponentsInChildren<Transform>().Length > 1);
        gun.laserFire();
        Step();
        // The killing shot makes kills 3 and spawns two zombies near the spawns around x 20, which
        // brings zombieCount back to 2.
        Assert.False(zombie);
        Assert.Equal(3, game.kills);
        Assert.Equal(2, game.zombieCount);
        Assert.InRange(Find("Zombie(Clone)").transform.position.x, 15, 25);
        Assert.Equal(2, Found("Zombie(Clone)").Count);
        gun.laserFire();
        Step();
        Assert.False(starter);
        Assert.Equal(3, game.zombieCount);
        gun.laserFire();
        // With nothing left in front, the beam ends 15 units ahead of the gun.
        Assert.Equal(Z(15), line.GetPosition(1));
    }

    [Fact]
    public void J17_HunterZombie()
    {
        game = Hunter();
        Floor();
        Box("Player", Z(0), true);
        game.playerHealth = 3;
        int loaded = -1;
        Host.sceneLoader = n => loaded = n;
        GameObject far = Walker<ZAHautoWalk>("Enemy", Z(70), 180);
        GameObject z = Walker<ZAHautoWalk>("Enemy", Z(6), 180);
        var walk = z.GetComponent<ZAHautoWalk>();
        var animator = z.GetComponent<Animator>();
        Step();
        // The zombie facing the player 6 away is shown, rages on its first frame and plays noise3;
        // the one at z 70 stays hidden.
        Assert.InRange(walk.health, 5, 9);
        Assert.True(Shown(z) && !Shown(far));
        Assert.True(animator.GetBool("Rage") && walk.noise3.isPlaying);
        Step();
        Assert.False(animator.GetBool("Rage"));
        // On the second frame Rage clears and Speed is 1.4.
        Assert.Equal(1.4f, animator.GetFloat("Speed"));
        Until(() => game.playerHealth < 3);
        // The bite lands with the zombie about one unit from the player. It raises blood for 0.5
        // seconds, and two frames later level 0 is loaded.
        Assert.InRange(z.transform.position.z, 0.9f, 1.001f);
        Assert.True(game.blood.activeSelf && walk.noiseBite.isPlaying && game.hurtSound.isPlaying);
        Assert.Equal(.5f, game.bloodTimer);
        Step(2);
        Assert.Equal(0, loaded);
    }

    [Fact]
    public void J18_HunterAlienAndUfo()
    {
        game = Hunter();
        Floor();
        GameObject player = Body("Player", V(3, -4, 10), typeof(CharacterController));
        for (int i = 1; i <= 10; i++) Make("AlienSpawn" + i).transform.position = V(3, 0, 10);
        Spawns("UFOSpawnPoint", 10, V(-20, 20, 0));
        var ufo = Make("UFO").AddComponent<ZAHUFOMove>();
        ufo.transform.position = V(3, 5, 10);
        ufo.alienPreFab = Prefab("NewAlien");
        ufo.beamPreFab = Box("Beam", Vector3.zero, true, typeof(tractorBeam));
        ufo.beamPreFab.SetActive(false);
        game.ufoCount = 1;
        game.alienCount = game.maxAliens;
        Until(() => Find("Beam(Clone)"));
        // The UFO comes down to the spawn point at y 0 before its beam appears, and 30 frames
        // later the player is caught with its CharacterController disabled.
        Assert.True(V(3, 0, 10) == ufo.transform.position);
        Step(30);
        Assert.True(game.caughtInBeam && !player.GetComponent<CharacterController>().enabled);
        Assert.False(Find("NewAlien(Clone)"));
        // No alien appears while alienCount is at maxAliens; resetting it to 0 lets one spawn at
        // the UFO's position on the next frame.
        game.alienCount = 0;
        Step();
        Assert.True(V(3, 0, 10) == Find("NewAlien(Clone)").transform.position);
        Assert.True(game.alienCount == 1 && game.totalalienCount == 1);
        Until(() => !ufo);
        Assert.True(game.ufoCount == 0 && !Find("Beam(Clone)"));

        Box("ZombieTarget", Z(0), true);
        game.playerHealth = 2;
        int loaded = -1;
        Host.sceneLoader = n => loaded = n;
        GameObject a = Walker<ZAHautoAlienWalk>("Alien", Z(30), 180);
        var animator = a.GetComponent<Animator>();
        Step(11);
        // After 11 frames the alien, turned to face the target, has yawed 0.11 degrees and moved
        // 0.1 to 0.3 units toward it.
        Assert.Equal(0.11f, Vector3.Angle(-Vector3.forward, a.transform.forward), 2);
        Assert.InRange(a.transform.position.z, 29.7f, 29.9f);
        a.transform.position = Z(10);
        Step();
        Assert.True(animator.GetBool("Rage"));
        Step();
        Assert.Equal(2, animator.GetFloat("Speed"));
        Until(() => game.playerHealth < 2);
        // The alien bites from about 1.5 units away, one frame before level 0 loads.
        Assert.InRange(a.transform.position.z, 1.4f, 1.501f);
        Assert.True(a.GetComponent<ZAHautoAlienWalk>().noiseBite.isPlaying && game.hurtSound.isPlaying);
        Step();
        Assert.Equal(0, loaded);
    }

    [Fact]
    public void J19_ZombieDog()
    {
        Floor();
        Box("ZombieTarget", Z(0), true);
        GameObject d = Walker<ZombieDogScript>("ZombieDog", Z(30));
        var dog = d.GetComponent<ZombieDogScript>();
        dog.ballPrefab = Prefab("Ball", typeof(Rigidbody));
        Animation clips = d.transform.Find("MainMesh").animation;
        Step(11);
        Assert.True(clips.IsPlaying("walk_injured"));
        // The dog faces away from the target, so it limps 0.1 to 0.3 units away in 11 frames; with
        // speed 0 it plays "eat".
        Assert.InRange(d.transform.position.z, 30.1f, 30.3f);
        dog.speed = 0;
        Step();
        Assert.True(clips.IsPlaying("eat"));
        d.transform.position = Z(10);
        Step();
        // At 10 units it barks and turns more than 10 degrees. Its ball starts at (0, 1.5, 10),
        // flies toward the target at 5 to 10 units per second, and lasts about 250 frames.
        Assert.True(clips.IsPlaying("bark"));
        Assert.True(Vector3.Angle(Vector3.forward, d.transform.forward) > 10);
        Until(() => Find("Ball(Clone)"));
        GameObject ball = Find("Ball(Clone)");
        Assert.Equal(V(0, 1.5f, 10), ball.transform.position);
        Assert.InRange(ball.rigidbody.velocity.magnitude, 5, 10);
        Assert.True(ball.rigidbody.velocity.z < -4);
        Assert.InRange(Until(() => !ball), 249, 251);
    }

    [Fact]
    public void ZombieKill_SpawnsExtrasOnlyUnderMaxZombies()
    {
        var gun = GunScene();
        game.playerGun = 1;
        // With one slot below maxZombies, the first kill spawns a single extra zombie and fills
        // the count; the second kill spawns none and pushes the count one past the maximum.
        game.zombieCount = game.maxZombies - 1;
        Walker<ZAHautoWalk>("Enemy", Z(2));
        Walker<ZAHautoWalk>("Enemy", Z(4));
        Step();
        gun.laserFire();
        Step();
        Assert.Single(Found("Zombie(Clone)"));
        Assert.Equal(game.maxZombies, game.zombieCount);
        gun.laserFire();
        Step();
        Assert.Empty(Found("Zombie(Clone)"));
        Assert.Equal(game.maxZombies + 1, game.zombieCount);
        Assert.Equal(2, game.kills);
    }

    [Fact]
    public void Zombie_ShowsOnceSeenAndChasesOnlyInItsViewCone()
    {
        var gun = GunScene();
        // A gun size of 100 makes the gun see the zombie at (3, 0.5, 6). The one behind the
        // Level-tagged wall and the one 70 away stay hidden.
        gun.size = 100;
        GameObject away = Walker<ZAHautoWalk>("Enemy", V(3, .5f, 6));
        GameObject walled = Walker<ZAHautoWalk>("Enemy", V(-3, .5f, 6), 180);
        Box("Wall", V(-1.5f, 1, 3)).tag = "Level";
        var far = Walker<ZAHautoWalk>("Enemy", Z(70), 180).GetComponent<ZAHautoWalk>();
        var walk = away.GetComponent<ZAHautoWalk>();
        Step();
        Assert.True(Shown(away) && !Shown(walled) && !Shown(far.gameObject) && !walk.chaser);
        Assert.Equal(1, away.GetComponent<Animator>().GetFloat("Speed"));
        int health = far.health;
        gun.laserFire();
        Step();
        // A shot at the far zombie leaves its health unchanged and narrows its lookAngle to 120;
        // with lookAngle 360 the shown zombie turns into a chaser.
        Assert.True(far && far.health == health && far.lookAngle == 120);
        walk.lookAngle = 360;
        Step();
        Assert.True(walk.chaser);
    }

    [Fact]
    public void WanderingZombie_TurnsFasterOnlyWithALevelWallAhead()
    {
        game = Hunter();
        Floor();
        Box("Player", Z(0), true);
        GameObject crate = Walker<ZAHautoWalk>("Enemy", Z(6));
        GameObject wall = Walker<ZAHautoWalk>("Enemy", V(6, .5f, 6));
        Box("Crate", Z(7.2f));
        // Only the layer-8 wall counts as a level wall. After 11 frames the walker in front of it
        // has turned 19.8 degrees, against 2.64 in front of the untagged crate.
        Box("Wall", V(6, .5f, 7.2f)).layer = 8;
        Step(11);
        Assert.Equal(2.64f, Vector3.Angle(Vector3.forward, crate.transform.forward), 1);
        Assert.Equal(19.8f, Vector3.Angle(Vector3.forward, wall.transform.forward), 1);
    }

    [Fact]
    public void ZombieDog_SpitsEveryTwoSecondsOnlyWithAClearLine()
    {
        Floor();
        Box("ZombieTarget", Z(0), true);
        GameObject d = Walker<ZombieDogScript>("ZombieDog", Z(10), 180);
        var dog = d.GetComponent<ZombieDogScript>();
        dog.ballPrefab = Prefab("Ball", typeof(Rigidbody));
        // A shootTimer of 0.5 brings the first ball after about 25 frames and the next after about
        // 100.
        dog.shootTimer = .5f;
        Assert.InRange(Until(() => Found("Ball(Clone)").Count == 1), 24, 26);
        Assert.InRange(Until(() => Found("Ball(Clone)").Count == 1), 99, 101);
        // A Level-tagged wall between dog and target stops all shots for 150 frames; the dog is
        // hidden and goes back to "walk_injured".
        Box("Wall", Z(5)).tag = "Level";
        Step(150);
        Assert.Empty(Found("Ball(Clone)"));
        Assert.False(Shown(d));
        Assert.True(d.transform.Find("MainMesh").animation.IsPlaying("walk_injured"));
    }
}
