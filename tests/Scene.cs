using System;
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

    // A box at a place; a trigger when asked.
    protected static GameObject Box(string name, Vector3 at, bool trigger = false, params Type[] components)
    {
        GameObject o = Make(name, components);
        o.AddComponent<BoxCollider>().isTrigger = trigger;
        o.transform.position = at;
        return o;
    }

    // A prefab: made inactive before its components, so it never runs.
    protected static GameObject Prefab(string name, params Type[] components)
    {
        var p = new GameObject(name);
        p.SetActive(false);
        foreach (Type t in components) p.AddComponent(t);
        return p;
    }

    protected static void Step(int frames = 1, float dt = 0.02f)
    {
        for (int i = 0; i < frames; i++) Host.Step(dt);
    }
}
