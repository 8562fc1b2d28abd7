// The host's part for the arena game, in the free build: it builds the menu (scene 0) and an arena
// (scene 1), taps through the menu into level 1, and holds the fire pad until the zombie in front
// of the player falls. The art is blank placeholders.
using System;
using UnityEngine;

static class Program
{
    static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var o = new GameObject(name, components);
        o.transform.parent = parent;
        return o;
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        var p = new GameObject(name);
        p.SetActive(false);
        foreach (Type t in components) p.AddComponent(t);
        return p;
    }

    static void Menu()
    {
        Make("MenuScreen", null, typeof(MenuScript), typeof(AudioSource), typeof(AudioSource));
        foreach (string name in new[] { "MainTitle", "newGame", "continueGame", "VRMode", "VRModeOn", "VRModeOff", "Settings", "Back",
                     "ShowCrossHair", "ShowCrossHairYes", "ShowCrossHairNo", "ShowCrossHairLeft", "ShowCrossHairRight" })
            Make(name, null, typeof(MenuClickScript), typeof(BoxCollider));
        GameObject.Find("newGame").GetComponent<MenuClickScript>().typeOfButton = 1;
        Make("adMobObject", null, typeof(adMobScript));
    }

    static void Arena()
    {
        GameObject effect = Prefab("Effect");
        GameObject zombie = Prefab("Zombie", typeof(autoWalk), typeof(Animator), typeof(Rigidbody), typeof(BoxCollider),
            typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
        zombie.tag = "Enemy";
        zombie.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        Make("hips", Make("python", Make("MainMesh", zombie.transform).transform).transform);
        GameObject ragDoll = Prefab("RagDoll");
        Make("hips", Make("python", Make("MainMesh", ragDoll.transform).transform).transform, typeof(Rigidbody));

        GameObject controller = Make("GameController", null, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
        var game = controller.AddComponent<SmashTVGameController>();
        game.ZombieNumber = 1;
        game.femaleAlienPreFab = zombie;
        // A UFO launches only when ufoTimer is above 54; this arena holds none.
        game.ufoTimer = 50;
        foreach (string name in new[] { "restartScreen", "exitScreen", "DeathScreen", "BloodScreen", "PlayerVR", "AssaultGun" })
            Make(name);
        Make("adMobObject", null, typeof(adMobScript));
        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100)).tag = "Level";
        Make("ZombieSpawn1").transform.position = new Vector3(0, 1, 6);

        Transform rig = Make("FirstPersonPlayer").transform;
        GameObject player = Make("Player", rig, typeof(CharacterController), typeof(LineRenderer), typeof(AudioSource));
        player.tag = "Player";
        player.transform.position = new Vector3(0, 1, 0);
        GameObject pivot = Make("CameraPivot", player.transform);
        GameObject camera = Make("Camera", pivot.transform);
        camera.transform.localPosition = new Vector3(0, 0.5f, 0);
        var laser = player.AddComponent<LaserScript>();
        laser.inputCamera = camera;
        laser.spawnPoint1 = Make("Muzzle", camera.transform);
        laser.MuzzleFlash = Make("MuzzleFlash", camera.transform);
        laser.MuzzleFlash2 = Make("MuzzleFlash2", camera.transform);
        laser.gunObject = Make("Gun", camera.transform, typeof(Animation));
        laser.explosionPreFab = laser.explosion2PreFab = laser.gorePreFab = laser.bloodPreFab = laser.bloodPreFab2 = laser.decalHitWall = effect;
        laser.ragDollPreFab = ragDoll;
        var fps = player.AddComponent<FPSController>();
        fps.cameraPivot = pivot.transform;
        fps.moveTouchPad = Pad("MovePad");
        fps.rotateTouchPad = Pad("RotatePad");
        fps.fireButton = Pad("FireButton");
        fps.fireButton2 = Pad("FireButton2");
    }

    static GameObject Box(string name, Vector3 at, Vector3 size)
    {
        GameObject o = Make(name, null, typeof(BoxCollider));
        o.layer = 8;
        o.GetComponent<BoxCollider>().size = size;
        o.transform.position = at;
        return o;
    }

    static Joystick Pad(string name) => Make(name, null, typeof(Joystick)).GetComponent<Joystick>();

    static void Main()
    {
        Host.sceneLoader = level =>
        {
            if (level == 0) Menu();
            else Arena();
        };
        Host.LoadLevel(0);
        Host.Step(0.02f);
        var banner = GameObject.Find("adMobObject").GetComponent<adMobScript>().bannerView;
        Console.WriteLine($"menu: MainTitle shown, banner loaded {banner.Loaded}, shown {banner.Shown}");

        GameObject.Find("MainTitle").SendMessage("OnMouseDown");
        Host.Step(0.02f);
        Console.WriteLine($"tap title: newGame shown {GameObject.Find("newGame") != null}, MainTitle shown {GameObject.Find("MainTitle") != null}");
        GameObject.Find("newGame").SendMessage("OnMouseDown");
        Console.WriteLine($"tap new game: loading level {Application.loadedLevel}, banner shown {banner.Shown}, saved currentLevel {PlayerPrefs.GetInt("currentLevel")}");
        Host.Step(0.02f);

        var game = GameObject.Find("GameController").GetComponent<SmashTVGameController>();
        GameObject.Find("FireButton").GetComponent<Joystick>().Press(Vector2.zero);
        int frames = 0;
        for (; frames < 100 && game.kills == 0; frames++) Host.Step(0.02f);
        Host.Step(0.02f);
        Console.WriteLine($"arena: level {game.level}, the zombie fell on frame {frames} of holding the fire pad");
        foreach (GUI.Control c in GUI.controls)
            Console.WriteLine($"  GUI {c.kind} at ({c.rect.x}, {c.rect.y}) \"{c.text}\"");
        Console.WriteLine($"kills {game.kills}, zombieCount {game.zombieCount}, zombies left {GameObject.Find("Zombie(Clone)") != null}, " +
            $"ragdolls {(GameObject.Find("RagDoll(Clone)") ? 1 : 0)}, paid {SmashTVGameController.isPaid}, demo {SmashTVGameController.isDemo}");
    }
}
