using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The host is one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine afresh on an empty scene, with the free build's flags.
public abstract class Scene
{
    protected Scene()
    {
        Host.Reset();
        UnityEngine.Random.seed = 1;
        SmashTVGameController.isVR = SmashTVGameController.isPaid = SmashTVGameController.isDemo = false;
        SmashTVGameController.showCrossHair = SmashTVGameController.difficultyLevel = 0;
        TheSneakGameController.isVR = fishingGameMainScript.isVR = fishingGameMainScript.isStarted = false;
        ScoreManager.score = 0;
        Cardboard.SDK.CardboardTriggered = false;
    }

    protected static GameObject Make(string name, params Type[] components) => new GameObject(name, components);

    protected static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject o = Make(name, components);
        o.transform.parent = parent.transform;
        o.transform.localPosition = Vector3.zero;
        return o;
    }

    // Nested children, each under the one before; returns the last.
    protected static GameObject Chain(GameObject root, params string[] names) =>
        names.Aggregate(root, (parent, name) => Child(parent, name));

    // A box at a place; a trigger when asked.
    protected static GameObject Box(string name, Vector3 at, bool trigger = false, params Type[] components)
    {
        GameObject o = Make(name, components);
        o.AddComponent<BoxCollider>().isTrigger = trigger;
        o.transform.position = at;
        return o;
    }

    // A tagged body that stays where it is put (a kinematic Rigidbody with a box).
    protected static GameObject Body(string tag, Vector3 at, params Type[] components)
    {
        GameObject o = Box(tag, at, false, components);
        o.tag = tag;
        o.AddComponent<Rigidbody>().isKinematic = true;
        return o;
    }

    // A wide layer-8 floor tagged Level, its top at y 0.
    protected static GameObject Floor()
    {
        GameObject floor = Box("Floor", new Vector3(0, -0.5f, 0));
        floor.GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        floor.layer = 8;
        floor.tag = "Level";
        return floor;
    }

    // A prefab: made inactive before its components, so it never runs.
    protected static GameObject Prefab(string name, params Type[] components)
    {
        var p = new GameObject(name);
        p.SetActive(false);
        foreach (Type t in components) p.AddComponent(t);
        return p;
    }

    // The object named GameController with its three sounds and the controller T, after the named
    // objects that the controller looks up.
    protected static T Controller<T>(params string[] objects) where T : Component
    {
        foreach (string name in objects) Make(name);
        return Make("GameController", typeof(AudioSource), typeof(AudioSource), typeof(AudioSource)).AddComponent<T>();
    }

    // A Player holding the gun script T (LaserScript, ZAHLaserScript or SneakPlayerScript): a camera
    // and muzzle looking along +z, the flashes, the gun's animation, a beam and a sound. Every effect
    // is one placeholder prefab; the ragdoll has MainMesh/python/hips with a body.
    protected static T Gun<T>(Vector3 at) where T : MonoBehaviour
    {
        GameObject player = Make("Player", typeof(LineRenderer), typeof(AudioSource));
        player.tag = "Player";
        player.transform.position = at;
        dynamic gun = player.AddComponent<T>();
        GameObject camera = Child(player, "Camera");
        gun.inputCamera = camera;
        gun.spawnPoint = gun.spawnPoint1 = gun.spawnPoint2 = Child(camera, "Muzzle");
        gun.MuzzleFlash = Child(camera, "MuzzleFlash");
        gun.MuzzleFlash2 = Child(camera, "MuzzleFlash2");
        gun.gunObject = Child(camera, "Gun", typeof(Animation));
        gun.explosionPreFab = gun.explosion2PreFab = gun.gorePreFab = gun.bloodPreFab = gun.bloodPreFab2 = gun.decalHitWall = Prefab("Effect");
        GameObject ragDoll = Prefab("RagDoll");
        Chain(ragDoll, "MainMesh", "python", "hips").AddComponent<Rigidbody>();
        gun.ragDollPreFab = ragDoll;
        return (T)gun;
    }

    // A touch pad, pressed with Press and let go with Release.
    protected static Joystick Pad(string name) => Make(name, typeof(Joystick)).GetComponent<Joystick>();

    protected static void Tap(GameObject button) => button.SendMessage("OnMouseDown");

    // How many controls the last frame drew with this text.
    protected static int Drawn(string kind, string text) => GUI.controls.Count(c => c.kind == kind && c.text == text);

    // The active objects bearing the name; each is renamed once found, so that Find moves on.
    protected static List<GameObject> Found(string name)
    {
        var found = new List<GameObject>();
        for (GameObject o; o = GameObject.Find(name); found.Add(o)) o.name = "found";
        return found;
    }

    // Runs frames until done holds and gives how many it took; fails after max frames.
    protected static int Until(Func<bool> done, int max = 500)
    {
        int frames = 0;
        for (; !done(); frames++)
        {
            Assert.True(frames < max, "not done after " + max + " frames");
            Step();
        }
        return frames;
    }

    protected static void Step(int frames = 1, float dt = 0.02f)
    {
        for (int i = 0; i < frames; i++) Host.Step(dt);
    }
}
