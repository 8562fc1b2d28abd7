/*
 * Drives the arena game through the Scene helpers: each test builds objects by name, tag and
 * component, advances frames with Step, and checks the state the game scripts leave behind. Arena
 * gives a SmashTVGameController with the objects its Awake looks up, Menu wires MenuScript to
 * named buttons, and Player, Missile, Ufo, Zombie and Exit build the other setups that recur.
 * Settings such as isVR, isPaid, isDemo, showCrossHair and difficultyLevel are static on
 * SmashTVGameController, so a value set in one part of a test carries into the arenas built after
 * it. Level changes are read from Application.loadedLevel, and several tests detect that a level
 * loaded by GameController no longer being found.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Uses the helpers inherited from Scene (Make, Box, Body, Step, Tap, Drawn and others); the static
/// buttons array is shared between Menu and Press.
/// </summary>
public class ArenaTests : Scene
{
    // The arena's GameController at a level, with the objects its Awake looks up; no zombies, and
    // no UFOs (they launch only when ufoTimer is above 54).
    static SmashTVGameController Arena(int level = 0)
    {
        Host.LoadLevel(level);
        Make("adMobObject", typeof(adMobScript));
        // J02 expects six of these named objects hidden after the first frame with
        // FirstPersonPlayer kept, and VRRigAndHud expects PlayerVR kept instead when isVR is set.
        var game = Controller<SmashTVGameController>("restartScreen", "exitScreen", "DeathScreen", "BloodScreen", "FirstPersonPlayer", "PlayerVR", "Gun", "AssaultGun");
        game.ZombieNumber = 0;
        game.ufoTimer = 50;
        return game;
    }

    // The menu: MenuScreen and its named objects; the first nine are buttons 0 to 8 (the free
    // build's store link as 3), and VRMode is the paid build's button 3.
    static GameObject[] buttons;

    /// <summary>
    /// Makes MenuScreen with two AudioSources, one Box with a MenuClickScript per name, then
    /// adMobObject, and runs one frame before returning.
    /// </summary>
    static MenuScript Menu(bool paid = false)
    {
        var menu = Make("MenuScreen", typeof(AudioSource), typeof(AudioSource)).AddComponent<MenuScript>();
        menu.isPaid = paid;
        string[] names = { "MainTitle", "newGame", "continueGame", "Store", "Quit", "OtherGame", "Settings", "ShowCrossHair", "Back",
            "VRMode", "VRModeOn", "VRModeOff", "ShowCrossHairYes", "ShowCrossHairNo", "ShowCrossHairLeft", "ShowCrossHairRight" };
        buttons = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
            (buttons[i] = Box(names[i], Vector3.zero, false, typeof(MenuClickScript))).GetComponent<MenuClickScript>().typeOfButton = i < 9 ? i : i == 9 ? 3 : -1;
        Make("adMobObject", typeof(adMobScript));
        Step();
        return menu;
    }

    // A tap on a button, after a frame: the engine starts a shown button's script before a tap.
    static void Press(int button)
    {
        Step();
        Tap(buttons[button]);
    }

    [Fact]
    public void J01_MainMenu()
    {
        // In the free menu the banner is loaded and shown at once, and only MainTitle is visible
        // until it is tapped.
        MenuScript menu = Menu();
        var banner = GameObject.Find("adMobObject").GetComponent<adMobScript>().bannerView;
        Assert.True(banner.Loaded && banner.Shown);
        Assert.True(GameObject.Find("MainTitle"));
        Assert.False(GameObject.Find("newGame") || GameObject.Find("Settings") || GameObject.Find("Back"));
        // Tapping the title hides it and shows newGame with its sound; continue, VR and settings
        // stay hidden.
        Press(0);
        Assert.False(menu.MainTitle.activeSelf);
        Assert.True(menu.newGame.activeSelf && menu.noise1.isPlaying);
        Assert.False(menu.continueGame.activeSelf || menu.VRmode.activeSelf || menu.settings.activeSelf);
        // newGame saves 1 as currentLevel, hides the banner and loads level 1.
        Press(1);
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
        Assert.False(banner.Shown);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MenuContinueStoreAndQuit()
    {
        MenuScript menu = Menu();
        Press(0);
        // In the free build button 3 opens a store page over http, and button 5 opens one over
        // https; neither sets isVR.
        Press(3);
        Assert.StartsWith("http://play.google.com/store/apps/details?id=", Application.openedURL);
        Assert.False(SmashTVGameController.isVR);
        Press(5);
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURL);
        Assert.False(Application.quitRequested);
        // Escape takes effect only after a frame runs, when quit is requested.
        Input.PressKey(KeyCode.Escape);
        Step();
        Assert.True(Application.quitRequested);
        // While continueGame is hidden the tap loads nothing; once it is shown the tap loads level
        // 1.
        Press(2);
        Assert.Equal(0, Application.loadedLevel);
        menu.continueGame.SetActive(true);
        Press(2);
        Assert.Equal(1, Application.loadedLevel);
        // With currentLevel saved as 4, a fresh menu shows continueGame after the title tap and
        // continue loads level 4.
        PlayerPrefs.SetInt("currentLevel", 4);
        Host.LoadLevel(0);
        menu = Menu();
        Press(0);
        Assert.True(menu.continueGame.activeSelf);
        Press(2);
        Assert.Equal(4, Application.loadedLevel);

        // After Host.Reset the paid menu shows VR with its Off marker and settings; each press of
        // index 9 flips isVR and the On and Off markers, and button 4 quits.
        Host.Reset();
        menu = Menu(paid: true);
        Press(0);
        Assert.True(menu.VRmode.activeSelf && menu.VRmodeOff.activeSelf && menu.settings.activeSelf);
        Press(9);
        Assert.True(SmashTVGameController.isVR && menu.VRmodeOn.activeSelf && !menu.VRmodeOff.activeSelf);
        Press(9);
        Assert.False(SmashTVGameController.isVR || menu.VRmodeOn.activeSelf);
        Press(4);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MenuCrosshairCycle()
    {
        MenuScript menu = Menu(paid: true);
        // The indicators are in showCrossHair order: 0 yes, 1 no, 2 left, 3 right.
        GameObject[] shown = { menu.showCrosshairYes, menu.showCrosshairNo, menu.showCrosshairLeft, menu.showCrosshairRight };
        Press(0);
        // Set before Settings opens, so the settings page starts on the left indicator, index 2.
        SmashTVGameController.showCrossHair = 2;
        Press(6);
        Assert.True(menu.back.activeSelf && menu.showCrosshair.activeSelf && shown[2].activeSelf);
        Assert.False(menu.newGame.activeSelf || menu.settings.activeSelf || shown[0].activeSelf);
        // Each tap of ShowCrossHair steps the setting 2 to 3 to 0 to 1 to 2, wrapping after 3,
        // with only the matching indicator shown.
        foreach (int next in new[] { 3, 0, 1, 2 })
        {
            Press(7);
            Assert.Equal(next, SmashTVGameController.showCrossHair);
            for (int i = 0; i < 4; i++) Assert.Equal(i == next, shown[i].activeSelf);
        }
        // Back returns to the main menu with the VR Off marker and hides the whole settings page.
        Press(8);
        Assert.True(menu.settings.activeSelf && menu.newGame.activeSelf && menu.VRmodeOff.activeSelf);
        Assert.False(menu.back.activeSelf || menu.showCrosshair.activeSelf || shown[2].activeSelf);
    }

    [Fact]
    public void J02_ArenaRound()
    {
        SmashTVGameController game = Arena(1);
        // One zombie per spawn point; after the first frame the test expects them at the spawn
        // positions, in the order of spawns 1 and 2.
        game.ZombieNumber = 2;
        game.femaleAlienPreFab = Prefab("Zombie");
        Make("ZombieSpawn1").transform.position = new Vector3(1, 0, 5);
        Make("ZombieSpawn2").transform.position = new Vector3(-1, 0, 5);
        GameObject player = Make("Player");
        Step();
        foreach (string hidden in new[] { "restartScreen", "exitScreen", "DeathScreen", "BloodScreen", "PlayerVR", "AssaultGun" })
            Assert.False(GameObject.Find(hidden));
        Assert.True(GameObject.Find("FirstPersonPlayer") && game.Gun1.activeSelf);
        Assert.True(game.adMobObject.GetComponent<adMobScript>().interstitial.IsLoaded());
        Assert.Equal(new[] { new Vector3(1, 0, 5), new Vector3(-1, 0, 5) }, Found("Zombie(Clone)").Select(z => z.transform.position));
        // Outside VR the health text is drawn once, along with one empty Box.
        Assert.Equal(1, Drawn("TextField", "hp:10"));
        Assert.Equal(1, Drawn("Box", ""));

        // GameOver shows the death, restart and exit screens in one frame and is cleared; with
        // caughtInBeam also set the player's height is expected at 0.001.
        game.GameOver = true;
        game.blood.SetActive(true);
        // With bloodTimer at 0.05 the blood is expected hidden three frames later.
        game.bloodTimer = 0.05f;
        game.caughtInBeam = true;
        Step();
        Assert.True(game.deathScreen.activeSelf && game.restartScreen.activeSelf && game.exitScreen.activeSelf);
        Assert.False(game.GameOver);
        Assert.Equal(0.001f, player.transform.position.y, 5);
        Step(3);
        Assert.False(game.blood.activeSelf);
        // Reaching levelKills on level 1 here is expected to load level 0 within one frame.
        game.kills = game.levelKills;
        Step();
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void RoundWaitsOnLevel0AndCapsUfos()
    {
        SmashTVGameController game = Arena();
        game.ZombieNumber = 1;
        game.femaleAlienPreFab = Prefab("Zombie");
        game.UFOPreFab = Prefab("UFO");
        // ufoTimer 55 clears the launch threshold, yet on level 0 nothing spawns for 300 frames,
        // until StartGame is called.
        game.ufoTimer = 55;
        Make("ZombieSpawn1");
        // Ten UFO spawn points at height 20; the launched UFO is expected at that height.
        for (int i = 1; i <= 10; i++) Make("UFOSpawnPoint" + i).transform.position = new Vector3(i, 20, 0);
        Step(300);
        Assert.False(GameObject.Find("Zombie(Clone)") || GameObject.Find("UFO(Clone)"));
        game.StartGame();
        Step(1000);
        Assert.True(GameObject.Find("Zombie(Clone)"));
        // After 1000 frames ufoCount has stopped at 3.
        Assert.Equal(3, game.ufoCount);
        Assert.Equal(20, GameObject.Find("UFO(Clone)").transform.position.y);
        // With alienCount at maxAliens no further UFO launches, even though ufoCount was reset to
        // 0.
        game.ufoCount = 0;
        game.alienCount = game.maxAliens;
        Step(1000);
        Assert.Equal(0, game.ufoCount);
    }

    [Fact]
    public void VRRigAndHud()
    {
        // Set before Arena; after the first frame PlayerVR is kept and FirstPersonPlayer is
        // hidden.
        SmashTVGameController.isVR = true;
        SmashTVGameController.showCrossHair = 2;
        SmashTVGameController game = Arena();
        Step();
        Assert.False(GameObject.Find("FirstPersonPlayer"));
        Assert.True(GameObject.Find("PlayerVR"));
        // In VR the health text is drawn twice, and with showCrossHair set to 0 the empty Box
        // count rises from 1 to 2.
        Assert.Equal(2, Drawn("TextField", "hp:10"));
        Assert.Equal(1, Drawn("Box", ""));
        SmashTVGameController.showCrossHair = 0;
        Step();
        Assert.Equal(2, Drawn("Box", ""));
        // Once kills reach levelKills, VR draws the completion text twice and no longer draws the
        // health text.
        game.kills = game.levelKills;
        Step();
        Assert.Equal(2, Drawn("TextArea", "  Level Complete\n\nLoading Next Level..."));
        Assert.Equal(0, Drawn("TextField", "hp:10"));
    }

    [Fact]
    public void J03_ArenaGun()
    {
        SmashTVGameController game = Arena();
        // The gun at (0,1,0) faces +z, as the beam end below shows; a floor and a disabled zombie
        // with health 15 stand five units ahead.
        var gun = Gun<LaserScript>(new Vector3(0, 1, 0));
        GameObject floor = Floor();
        GameObject zombie = Body("Enemy", new Vector3(0, 1, 5), typeof(autoWalk));
        zombie.GetComponent<autoWalk>().enabled = false;
        zombie.GetComponent<autoWalk>().health = 15;
        // Gives the zombie the MainMesh/python/hips chain that the last check reads on the
        // ragdoll.
        Chain(zombie, "MainMesh", "python", "hips");
        Step();
        gun.laserFire();
        LineRenderer beam = gun.GetComponent<LineRenderer>();
        Assert.True(beam.enabled && gun.gun1.isPlaying && gun.MuzzleFlash.activeSelf);
        // Assert.Equal compares Vector3 through the stub's exact Equals, so the beam ends must
        // match exactly; z 4.5 is half a unit short of the zombie's centre at z 5.
        Assert.Equal(new Vector3(0, 1, 0), beam.GetPosition(0));
        Assert.Equal(new Vector3(0, 1, 4.5f), beam.GetPosition(1));
        // One shot takes health from 15 to 5; after 50 frames the second shot kills the zombie,
        // counts one kill and leaves zombieCount at -1.
        Assert.Equal(5, zombie.GetComponent<autoWalk>().health);
        Assert.True(floor.transform.Find("Effect(Clone)"));
        Step();
        Assert.False(beam.enabled);
        Step(50);
        gun.laserFire();
        Step();
        Assert.False(zombie);
        Assert.Equal(1, game.kills);
        Assert.Equal(-1, game.zombieCount);
        // The ragdoll's hips move along +z, away from the gun.
        Assert.True(GameObject.Find("RagDoll(Clone)").transform.Find("MainMesh/python/hips").rigidbody.velocity.z > 0);
    }

    [Fact]
    public void GunHitsByTag()
    {
        SmashTVGameController game = Arena();
        game.ZombieNumber = 1;
        game.femaleAlienPreFab = Prefab("Zombie");
        Make("ZombieSpawn1");
        var gun = Gun<LaserScript>(new Vector3(0, 1, 0));
        Step();
        // Fires, waits 60 frames and returns the target, so Assert.True or Assert.False on the
        // result checks whether the object still exists.
        GameObject Shoot(GameObject target)
        {
            gun.laserFire();
            Step(60);
            return target;
        }
        void Remove(GameObject o)
        {
            Object.Destroy(o);
            Step();
        }
        // Shooting Starter is expected to start the round, which spawns the one zombie at
        // ZombieSpawn1.
        Shoot(Body("Starter", new Vector3(0, 1, 5)));
        Assert.True(GameObject.Find("Zombie(Clone)"));
        Remove(GameObject.Find("Starter"));
        GameObject cube = Body("CubeTarget", new Vector3(0, 1, 5), typeof(cubeScript));
        // With health 1 the cube survives the first hit and is gone after the second.
        cube.GetComponent<cubeScript>().health = 1;
        Assert.True(Shoot(cube));
        Assert.False(Shoot(cube));
        // A wall tagged Level survives and gets the hit Effect as its child.
        GameObject wall = Box("Wall", new Vector3(0, 1, 5));
        wall.tag = "Level";
        Shoot(wall);
        Assert.True(wall.transform.Find("Effect(Clone)"));
        Remove(wall);
        // One shot destroys the barrel and leaves Burst at the barrel's own position.
        GameObject barrel = Body("Barrel", new Vector3(0, 1, 5), typeof(explosion));
        barrel.GetComponent<explosion>().explosionPreFab = Prefab("Burst");
        Assert.False(Shoot(barrel));
        Assert.Equal(new Vector3(0, 1, 5), GameObject.Find("Burst(Clone)").transform.position);
        GameObject door = Make("Door");
        GameObject button = Body("Button", new Vector3(0, 1, 5), typeof(AudioSource), typeof(Renderer));
        // A frame runs before the shot so the button's script has started; the door, made at the
        // origin, ends at y 4, the same rise of 4 as in J11, where it goes from 1 to 5.
        button.AddComponent<buttonScript>().door = door;
        Step();
        Shoot(button);
        Assert.Equal(4, door.transform.position.y);
        Remove(button);
        // With health 10 the alien survives one shot, with its Effect at y -0.029, dies on the
        // second, and leaves alienCount at -1.
        GameObject alien = Body("Alien", new Vector3(0, 1, 5), typeof(autoAlienWalk));
        alien.GetComponent<autoAlienWalk>().enabled = false;
        alien.GetComponent<autoAlienWalk>().health = 10;
        Assert.True(Shoot(alien));
        Assert.Equal(-0.029f, GameObject.Find("Effect(Clone)").transform.position.y);
        Assert.False(Shoot(alien));
        Assert.Equal(-1, game.alienCount);
        // One shot kills the dog; kills reaches 2 and zombieCount reads -1.
        GameObject dog = Body("ZombieDog", new Vector3(0, 1, 5), typeof(ZombieDogScript));
        dog.GetComponent<ZombieDogScript>().enabled = false;
        Child(dog, "MainMesh");
        Assert.False(Shoot(dog));
        Assert.Equal(2, game.kills);
        Assert.Equal(-1, game.zombieCount);
        // With the line clear, the beam ends 15 units ahead of the gun at z 0.
        gun.laserFire();
        Assert.Equal(new Vector3(0, 1, 15), gun.GetComponent<LineRenderer>().GetPosition(1));
    }

    [Fact]
    public void GunFireInputs()
    {
        Arena();
        var gun = Gun<LaserScript>(new Vector3(0, 1, 0));
        GameObject cube = Body("CubeTarget", new Vector3(0, 1, 5), typeof(cubeScript));
        cubeScript target = cube.GetComponent<cubeScript>();
        target.health = 20;
        // Holds a button for the given frames, releases it and waits 60 frames, so successive
        // holds are kept apart.
        void Hold(string button, int frames)
        {
            Input.SetButton(button, true);
            Step(frames);
            Input.SetButton(button, false);
            Step(60);
        }
        // Before mobile is turned off, Fire1 does no damage.
        Hold("Fire1", 3);
        Assert.Equal(20, target.health);
        gun.mobile = false;
        // With mobile off, Fire1, a 100-frame Jump and the Cardboard trigger are expected to take
        // 3 health in all, 20 to 17.
        Hold("Fire1", 3);
        Hold("Jump", 100);
        Cardboard.SDK.CardboardTriggered = true;
        Hold("none", 1);
        Assert.Equal(17, target.health);
        Cardboard.SDK.CardboardTriggered = false;
        // With autoFire on and maxFireTime 1.5, a 100-frame hold of Fire1 takes 2 more, 17 to 15.
        gun.autoFire = true;
        gun.maxFireTime = 1.5f;
        Hold("Fire1", 100);
        Assert.Equal(15, target.health);
    }

    // A flat player: the gun, a character controller and the FPS controller with its four pads.
    static FPSController Player(Vector3 at)
    {
        // cameraPivot is the Camera child found under the gun object.
        GameObject player = Gun<LaserScript>(at).gameObject;
        player.AddComponent<CharacterController>();
        var fps = player.AddComponent<FPSController>();
        fps.cameraPivot = player.transform.Find("Camera");
        fps.moveTouchPad = Pad("MovePad");
        fps.rotateTouchPad = Pad("RotatePad");
        fps.fireButton = Pad("FireButton");
        fps.fireButton2 = Pad("FireButton2");
        return fps;
    }

    static GameObject Missile(Vector3 at)
    {
        // Both the name and the tag are Missle; tests place it on the player to land a hit.
        GameObject missile = Box("Missle", at, true, typeof(Rigidbody));
        missile.tag = "Missle";
        missile.rigidbody.isKinematic = true;
        return missile;
    }

    [Fact]
    public void J04_ArenaPlayer()
    {
        SmashTVGameController game = Arena();
        Floor();
        // The first frame moves the player onto PlayerSpawn at (2,1,0).
        Make("PlayerSpawn").transform.position = new Vector3(2, 1, 0);
        FPSController fps = Player(Vector3.zero);
        Transform player = fps.transform;
        Step();
        Assert.Equal(new Vector3(2, 1, 0), player.position);
        // Fifty frames on the move pad at (0.3, 0.8) carry the player 3.2 from the spawn, still at
        // height 1.
        fps.moveTouchPad.Press(new Vector2(0.3f, 0.8f));
        Step(50);
        fps.moveTouchPad.Release();
        Assert.Equal(3.2f, Vector3.Distance(player.position, new Vector3(2, 1, 0)), 3);
        Assert.Equal(1, player.position.y, 3);
        // The rotate pad at (1, 0.5) turns the body 70 degrees and tilts the camera pivot 17.5
        // degrees from the body.
        fps.rotateTouchPad.Press(new Vector2(1, 0.5f));
        Step(50);
        fps.rotateTouchPad.Release();
        Assert.Equal(70, Vector3.Angle(player.forward, Vector3.forward), 1);
        Assert.Equal(17.5f, Vector3.Angle(fps.cameraPivot.forward, player.forward), 1);
        // With no move pad, the rotate pad at (1, 0) turns the body 70 degrees more, to 140.
        fps.moveTouchPad = null;
        fps.rotateTouchPad.Press(Vector2.right);
        Step(50);
        fps.rotateTouchPad.Release();
        Assert.Equal(140, Vector3.Angle(player.forward, Vector3.forward), 1);
        // The fire pad shows the beam within one frame.
        fps.fireButton.Press(Vector2.zero);
        Step();
        Assert.True(fps.GetComponent<LineRenderer>().enabled);
        fps.fireButton.Release();

        // Each missile costs 10 health: 20 to 10 with the hurt sound and blood, which is still up
        // 20 frames later and gone after 30 more; the next missile takes 10 to 0 and shows the
        // death screen.
        game.playerHealth = 20;
        GameObject missile = Missile(player.position);
        Step();
        Assert.False(missile);
        Assert.Equal(10, game.playerHealth);
        Assert.True(game.hurtSound.isPlaying && game.blood.activeSelf);
        Step(20);
        Assert.True(game.blood.activeSelf);
        Step(10);
        Assert.False(game.blood.activeSelf || game.deathScreen.activeSelf);
        Missile(player.position);
        Step();
        Assert.True(game.deathScreen.activeSelf);
    }

    [Fact]
    public void PlayerTiltPlatformAndVR()
    {
        Arena();
        Floor();
        FPSController fps = Player(new Vector3(0, 1, 0));
        fps.rotateTouchPad = null;
        Step();
        // With no rotate pad, this tilt turns the body; Atan2(x, z) gives the heading from +z
        // toward +x, so -35 means 35 degrees toward -x.
        Input.acceleration = new Vector3(-0.8f, 0.55f, -0.5f);
        Step(50);
        Vector3 facing = fps.transform.forward;
        Assert.Equal(-35, System.Math.Atan2(facing.x, facing.z) * 180 / System.Math.PI, 0);
        Assert.Equal(17.5f, Vector3.Angle(fps.cameraPivot.forward, fps.transform.forward), 1);

        // In VR on level 2 one missile brings the health shown as hp:10 down to 0, and after a
        // frame GameController is gone.
        SmashTVGameController.isVR = true;
        Arena(2);
        Player(new Vector3(0, 1, 0));
        Step();
        Missile(new Vector3(0, 1, 0));
        Step();
        Assert.False(GameObject.Find("GameController"));

        Arena(2);
        Make("PlayerSpawn").transform.position = new Vector3(5, 1, 0);
        // The first frame moves the VR body onto PlayerSpawn at (5,1,0).
        GameObject vr = Body("Player", Vector3.zero, typeof(VRPlayerCollider));
        Step();
        Assert.Equal(new Vector3(5, 1, 0), vr.transform.position);
        // A Platform-tagged box at y 0.8 under the body lifts it to y 1.3 within two frames; a
        // missile then removes GameController as above.
        Box("Platform", new Vector3(5, 0.8f, 0), true).tag = "Platform";
        Step(2);
        Assert.Equal(1.3f, vr.transform.position.y, 5);
        Missile(vr.transform.position);
        Step();
        Assert.False(GameObject.Find("GameController"));
    }

    // A UFO flying from above the middle, after the ten landing spots and exits that it picks from.
    static GameObject Ufo()
    {
        for (int i = 1; i <= 10; i++)
        {
            // Landing spots at (i,0,10) and UFO spawn points at (-i,20,0), for i from 1 to 10.
            Make("AlienSpawn" + i).transform.position = new Vector3(i, 0, 10);
            Make("UFOSpawnPoint" + i).transform.position = new Vector3(-i, 20, 0);
        }
        var move = Prefab("UFO", typeof(UFOMove)).GetComponent<UFOMove>();
        move.alienPreFab = Prefab("Alien");
        move.beamPreFab = Prefab("Beam", typeof(tractorBeam));
        return (GameObject)Object.Instantiate(move.gameObject, new Vector3(0, 20, 0), Quaternion.identity);
    }

    [Fact]
    public void J05_Abduction()
    {
        SmashTVGameController game = Arena();
        // ufoCount starts at 1 for this UFO, and the player is put at (50,0,50), away from its
        // path.
        game.ufoCount = 1;
        GameObject player = Make("Player", typeof(CharacterController));
        player.tag = "Player";
        player.transform.position = new Vector3(50, 0, 50);
        GameObject ufo = Ufo();
        // After 125 frames the beam hangs at y -4 with no alien yet; 100 frames later the UFO and
        // beam are gone and one alien stands on one of the landing spots.
        Step(125);
        GameObject beam = GameObject.Find("Beam(Clone)");
        Assert.Equal(-4, beam.transform.position.y);
        Assert.False(GameObject.Find("Alien(Clone)"));
        Step(100);
        Assert.False(ufo || beam);
        Vector3 alien = GameObject.Find("Alien(Clone)").transform.position;
        Assert.True(alien.y == 0 && alien.z == 10 && alien.x >= 1 && alien.x <= 10);
        // ufoCount goes back to 0 while alienCount and totalalienCount become 1.
        Assert.Equal(new[] { 0, 1, 1 }, new[] { game.ufoCount, game.alienCount, game.totalalienCount });

        // A tractorBeam box placed on the player disables its CharacterController and sets
        // caughtInBeam within two frames.
        Box("Beam", player.transform.position, true, typeof(tractorBeam));
        Step(2);
        Assert.False(player.GetComponent<CharacterController>().enabled);
        Assert.True(game.caughtInBeam);
    }

    [Fact]
    public void UfoWaitsWhileAliensAreFull()
    {
        SmashTVGameController game = Arena();
        // With totalalienCount already at maxAliens, the UFO and its beam are still there after
        // 400 frames and no alien is dropped.
        game.totalalienCount = game.maxAliens;
        GameObject ufo = Ufo();
        Step(400);
        Assert.True(ufo && GameObject.Find("Beam(Clone)"));
        Assert.False(GameObject.Find("Alien(Clone)"));
    }

    [Fact]
    public void J06_ArenaAlien()
    {
        SmashTVGameController game = Arena(2);
        // With ZombieTarget 30 ahead, after 50 frames the alien faces 0.5 degrees off +z and moves
        // at speed 1.
        GameObject target = Box("ZombieTarget", new Vector3(0, 1, 30));
        GameObject alien = Body("Alien", new Vector3(0, 1, 0), typeof(Animator), typeof(AudioSource), typeof(AudioSource), typeof(autoAlienWalk));
        var walk = alien.GetComponent<autoAlienWalk>();
        Animator animator = alien.GetComponent<Animator>();
        Step(50);
        Assert.Equal(0.5f, Vector3.Angle(alien.transform.forward, Vector3.forward), 2);
        Assert.Equal(1, alien.rigidbody.velocity.magnitude, 4);
        // At 10 away Rage is set for one frame, after which the speed is 2.
        target.transform.position = new Vector3(0, 1, 10);
        Step();
        Assert.True(animator.GetBool("Rage"));
        Step();
        Assert.False(animator.GetBool("Rage"));
        Assert.Equal(2, alien.rigidbody.velocity.magnitude, 4);
        // At 1.5 away the alien bites: health 2 to 1 with both sounds, and one frame later
        // GameController is gone.
        game.playerHealth = 2;
        target.transform.position = new Vector3(0, 1, 1.5f);
        Step();
        Assert.Equal(1, game.playerHealth);
        Assert.True(game.hurtSound.isPlaying && walk.noiseBite.isPlaying);
        Step();
        Assert.False(GameObject.Find("GameController"));
    }

    // An awake arena zombie's body: it stays where it is put, facing -z.
    static autoWalk Zombie(Vector3 at)
    {
        GameObject zombie = Body("Enemy", at, typeof(Animator), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(autoWalk));
        zombie.transform.rotation = Quaternion.Euler(0, 180, 0);
        Child(zombie, "MainMesh");
        return zombie.GetComponent<autoWalk>();
    }

    [Fact]
    public void J07_ArenaZombie()
    {
        SmashTVGameController game = Arena();
        Body("Player", new Vector3(0, 1, 0));
        // The Level-tagged wall stands between the player at z 0 and the zombie at z 10; the
        // zombie keeps MainMesh hidden and has health from 5 to 9.
        GameObject wall = Box("Wall", new Vector3(0, 1, 5));
        wall.tag = "Level";
        autoWalk zombie = Zombie(new Vector3(0, 1, 10));
        Step(2);
        Assert.False(zombie.transform.Find("MainMesh").gameObject.activeSelf);
        Assert.InRange(zombie.health, 5, 9);
        // With the wall gone, within three frames the zombie shows, chases with noise3, and moves
        // at speed 1.4 toward -z, the player's side.
        Object.Destroy(wall);
        Step(3);
        Assert.True(zombie.transform.Find("MainMesh").gameObject.activeSelf && zombie.chaser && zombie.noise3.isPlaying);
        Assert.Equal(1.4f, zombie.rigidbody.velocity.magnitude, 4);
        Assert.True(zombie.rigidbody.velocity.z < 0);
        Assert.False(game.blood.activeSelf);
        // One unit from the player it bites: blood, both sounds, health 2 to 1; two frames later
        // health is 0 and the death screen is up.
        game.playerHealth = 2;
        zombie.transform.position = new Vector3(0, 1, 1);
        Step();
        Assert.True(game.blood.activeSelf && game.hurtSound.isPlaying && zombie.noiseBite.isPlaying);
        Assert.Equal(1, game.playerHealth);
        Step(2);
        Assert.True(game.deathScreen.activeSelf);
        Assert.Equal(0, game.playerHealth);

        // In VR on level 3 a bite at health 1 leaves no GameController after two frames.
        SmashTVGameController.isVR = true;
        game = Arena(3);
        Body("Player", new Vector3(0, 1, 0));
        game.playerHealth = 1;
        Zombie(new Vector3(0, 1, 1));
        Step(2);
        Assert.False(GameObject.Find("GameController"));
    }

    [Fact]
    public void J08_DeadBody()
    {
        Arena();
        // A ragdoll with HolyShine, a spine at (0,2,0) without gravity, and a Limb under MainMesh.
        GameObject body = Make("RagDoll", typeof(DeadBodyMove));
        GameObject shine = Child(body, "HolyShine");
        GameObject spine = Chain(body, "MainMesh", "python", "hips", "spine");
        spine.transform.position = new Vector3(0, 2, 0);
        spine.AddComponent<Rigidbody>().useGravity = false;
        Box("Limb", Vector3.zero).transform.parent = body.transform.Find("MainMesh");
        Step();
        Assert.False(shine.activeSelf);
        // HolyShine shows after 110 frames in all, at the spine's position; 60 frames later the
        // spine is rising and Limb is on layer 10; 90 frames after that the body is gone.
        Step(109);
        Assert.True(shine.activeSelf);
        Assert.Equal(spine.transform.position, shine.transform.position);
        Assert.Equal(0, spine.rigidbody.velocity.y);
        Step(60);
        Assert.True(spine.rigidbody.velocity.y > 0);
        Assert.Equal(10, GameObject.Find("Limb").layer);
        Step(90);
        Assert.False(body);
    }

    // Enters the exit at a level with the key, and gives the level that then loads.
    static int Exit(int level, int difficulty = -1)
    {
        SmashTVGameController game = Arena(level);
        Box("Exit", Vector3.zero, true, typeof(ExitScript)).GetComponent<ExitScript>().difficulty = difficulty;
        // The player starts 5 away and steps onto the exit only after playerHasKey is set, so it
        // enters with the key.
        GameObject player = Body("Player", new Vector3(0, 0, 5));
        Step();
        game.playerHasKey = true;
        player.transform.position = Vector3.zero;
        Step();
        // -1 means GameController is still there, so no level loaded.
        return GameObject.Find("GameController") ? -1 : Application.loadedLevel;
    }

    [Fact]
    public void J09_LevelExit()
    {
        SmashTVGameController game = Arena(3);
        Box("Exit", Vector3.zero, true, typeof(ExitScript));
        GameObject player = Body("Player", Vector3.zero);
        // Standing on the exit without the key or enough kills keeps the level for two frames.
        Step(2);
        Assert.True(GameObject.Find("GameController"));
        // After kills reach levelKills the player leaves and comes back, and the exit loads level
        // 4 and saves it as currentLevel.
        player.transform.position = new Vector3(0, 0, 5);
        game.kills = game.levelKills;
        Step();
        player.transform.position = Vector3.zero;
        Step();
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(4, PlayerPrefs.GetInt("currentLevel"));
    }

    [Fact]
    public void ExitWrapsAndCaps()
    {
        // Free build: level 5's exit goes to 0.
        Assert.Equal(0, Exit(5));
        // isPaid stays set for every call below, the isDemo ones included; paid, 5 goes to 6 and
        // takes difficultyLevel 2 from the exit, and 8 wraps to 1.
        SmashTVGameController.isPaid = true;
        Assert.Equal(6, Exit(5, difficulty: 2));
        Assert.Equal(2, SmashTVGameController.difficultyLevel);
        Assert.Equal(1, Exit(8));
        // With isDemo also set, 1 goes to 2, and 2 goes to 0 and saves 0 as currentLevel.
        SmashTVGameController.isDemo = true;
        Assert.Equal(2, Exit(1));
        Assert.Equal(0, Exit(2));
        Assert.Equal(0, PlayerPrefs.GetInt("currentLevel"));
    }

    [Fact]
    public void J10_RestartButtons()
    {
        // Restart type 0 reloads level 3 and type 1 loads level 0; either way the button is gone
        // after the load.
        foreach (int type in new[] { 0, 1 })
        {
            Arena(3);
            GameObject button = Make("Button", typeof(restartScript));
            button.GetComponent<restartScript>().buttonType = type;
            Step();
            Tap(button);
            Step();
            Assert.False(button);
            Assert.Equal(type == 0 ? 3 : 0, Application.loadedLevel);
        }
    }

    [Fact]
    public void J11_Doors()
    {
        GameObject door = Make("Door");
        door.transform.position = new Vector3(0, 1, 0);
        var button = Make("Button", typeof(AudioSource), typeof(Renderer), typeof(buttonScript)).GetComponent<buttonScript>();
        button.door = door;
        Step();
        // The first press plays the sound and turns the button green; a press two frames later
        // leaves the red the test set, and the door ends at y 5, 4 above its start.
        button.openFromButton();
        Assert.True(button.noise1.isPlaying);
        Assert.Equal(Color.green, button.renderer.material.color);
        Step(2);
        button.renderer.material.color = Color.red;
        button.openFromButton();
        Assert.Equal(Color.red, button.renderer.material.color);
        Step(10);
        Assert.Equal(5, door.transform.position.y);

        var elevator = Box("Elevator", Vector3.zero, true, typeof(ElevatorDoor)).GetComponent<ElevatorDoor>();
        // A player coming within 10 of the elevator opens it: the ding plays as one-shot audio,
        // the outer doors slide to 0.5 and -0.5 in x and the inner ones to 0.3 and -0.3.
        elevator.maxDistance = 10;
        GameObject[] doors = { elevator.elevatorDoorLeft = Make("L"), elevator.elevatorDoorRight = Make("R"),
            elevator.elevatorInternalDoorLeft = Make("IL"), elevator.elevatorInternalDoorRight = Make("IR", typeof(AudioSource)) };
        var ding = new AudioClip { name = "ding" };
        doors[3].audio.clip = ding;
        GameObject player = Body("Player", new Vector3(0, 0, 5));
        Step();
        player.transform.position = Vector3.zero;
        Step(20);
        Assert.Equal(ding, GameObject.Find("One shot audio").audio.clip);
        float[] slid = { 0.5f, -0.5f, 0.3f, -0.3f };
        for (int i = 0; i < 4; i++) Assert.Equal(slid[i], doors[i].transform.position.x, 4);
        // After 60 frames away the one-shot object is gone; coming back plays the ding again with
        // the left door at 0.5.
        player.transform.position = new Vector3(0, 0, 5);
        Step(60);
        Assert.False(GameObject.Find("One shot audio"));
        player.transform.position = Vector3.zero;
        Step(20);
        Assert.True(GameObject.Find("One shot audio"));
        Assert.Equal(0.5f, doors[0].transform.position.x, 4);
    }

    [Fact]
    public void J12_Title()
    {
        var title = Make("titleController", typeof(titleController)).GetComponent<titleController>();
        // After 4 frames at speed 0.25 the four lines are expected at x 1, 0.25, 0 and 0.
        title.speed = 0.25f;
        title.title = Make("Title");
        GameObject[] lines = { title.titleline1 = Make("Line1"), title.titleline2 = Make("Line2"), title.titleline3 = Make("Line3"), title.titleline4 = Make("Line4") };
        // Both screenshots face so that their x motion lowers z.
        title.screen1 = Make("Screen1");
        var shot = Make("Screenshot", typeof(screenshotmover)).GetComponent<screenshotmover>();
        shot.speed2 = 0.2f;
        // Euler(0,90,0) is the quaternion (0, sin 45°, 0, cos 45°); it turns local x (1,0,0) into
        // v + w·t + u×t = (1,0,-1) + (-1,0,0) = (0,0,-1).
        foreach (GameObject screen in new[] { title.screen1, shot.gameObject }) screen.transform.rotation = Quaternion.Euler(0, 90, 0);
        Step(4);
        Assert.Equal(new[] { 1f, 0.25f, 0, 0 }, System.Array.ConvertAll(lines, l => l.transform.position.x));
        // start turns on and the title hides in the 13th frame, not the 12th.
        Step(8);
        Assert.False(title.start || title.title.activeSelf == false);
        Step();
        Assert.True(title.start);
        Assert.False(title.title.activeSelf);
        // Ten frames later the screenshot is at z -2.2 and screen1 at -3.3; 22 after that the
        // screenshot is at -1.4, and the 46th frame loads level 1.
        Step(10);
        Assert.Equal(-2.2f, shot.transform.position.z, 4);
        Assert.Equal(-3.3f, title.screen1.transform.position.z, 4);
        Step(22);
        Assert.Equal(-1.4f, shot.transform.position.z, 4);
        Assert.Equal(0, Application.loadedLevel);
        Step();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void J14_Walls()
    {
        Box("Wall", Vector3.zero, true, typeof(WallCollider));
        // WallCollider destroys the missile touching it from z 0.5 and leaves the crate at -0.5.
        GameObject missile = Missile(new Vector3(0, 0, 0.5f)), crate = Body("Crate", new Vector3(0, 0, -0.5f));
        Step();
        Assert.False(missile);
        Assert.True(crate);
    }

    [Fact]
    public void J13_WeaponOnBone()
    {
        GameObject bone = Make("Hand");
        bone.transform.position = new Vector3(1, 2, 3);
        var hold = Make("Guard", typeof(HoldObject)).GetComponent<HoldObject>();
        hold.weapon = Prefab("Rifle");
        hold.weaponBone = bone.transform;
        // The first frame puts a Rifle copy under the bone, at the bone's position.
        Step();
        Transform rifle = bone.transform.Find("Rifle(Clone)");
        Assert.Equal(new Vector3(1, 2, 3), rifle.position);
        bone.transform.position = new Vector3(4, 0, 0);
        bone.transform.rotation = Quaternion.Euler(0, 90, 0);
        // The rifle follows both the bone's move and its 90-degree turn about y.
        Assert.Equal(new Vector3(4, 0, 0), rifle.position);
        // == uses the stub's 1e-5 tolerance, unlike Assert.Equal with the exact Equals, so
        // rounding in the rotated forward does not fail the check.
        Assert.True(rifle.forward == Vector3.right);
    }
}
