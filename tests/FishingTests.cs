/*
 * Scene tests for the fishing game that build objects with Scene helpers, advance frames with Step
 * or Until, and then check positions, tags, colours and component flags. Most tests start from the
 * rig that Rod builds: a Player with fishingScript, whose bobber and hook sit at Tip and whose
 * bait prefab has a trigger collider. Walker adds movement and touch pads to that same object.
 * Hooked and Bait stage a bite or a bait that stays still. Shown lists, in a fixed order, which of
 * five named objects exist at the moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FishingTests : Scene
{
    /// <summary>
    /// Where Rod puts the rod tip. Tests compare idle and reeled-in bobber and hook positions
    /// against this value, and J27 expects the player to settle exactly one unit below it.
    /// </summary>
    static readonly Vector3 Tip = new Vector3(0, 590, 0);

    // Player at (0,589,0) with fishingScript: rod tip 1 above, drop zone, pole, a kinematic bobber and
    // hook (bobberScript, lines) at the tip, a bait prefab with a trigger.
    static fishingScript Rod()
    {
        GameObject p = Make("Player", typeof(fishingScript));
        // The tag is needed for zone checks: Zone_StopsTheCastOfThePlayerOnly shows that an
        // untagged body inside a fishing zone leaves canFish true.
        p.tag = "Player";
        p.transform.position = new Vector3(0, 589, 0);
        var f = p.GetComponent<fishingScript>();
        f.lineStart = Child(p, "LineStart").transform;
        f.lineStart.position = Tip;
        f.fishDropZone = Child(p, "Drop").transform;
        f.fishDropZone.position = new Vector3(0, 600, -5);
        f.pole = Child(p, "Pole");
        f.newBobber = Line("Bobber", true);
        f.newHook = Line("Hook", false);
        f.baitPreFab = Prefab("Bait", typeof(Rigidbody), typeof(baitScript));
        // Every bait copy thrown or made by Bait carries this trigger collider, and the bait tests
        // have fish find and eat those copies.
        f.baitPreFab.AddComponent<BoxCollider>().isTrigger = true;
        return f;
    }

    static GameObject Line(string name, bool bobber)
    {
        GameObject o = Make(name, typeof(Rigidbody), typeof(LineRenderer), typeof(bobberScript));
        // Kinematic, so the line pieces hold at Tip until the rod moves them; J28 expects the
        // bobber to still be kinematic after it settles on y 589.
        o.rigidbody.isKinematic = true;
        o.GetComponent<bobberScript>().isBobber = bobber;
        o.transform.position = Tip;
        return o;
    }

    static fishSwim Fish(Vector3 at)
    {
        GameObject o = Box("Fish", at, true, typeof(Rigidbody), typeof(fishSwim));
        // Tests treat "Enemy" as the mark of an unlanded fish and expect it to become "Untagged"
        // once the fish reaches the drop zone.
        o.tag = "Enemy";
        return o.GetComponent<fishSwim>();
    }

    // FishingFPSController on the rod's Player, with its CharacterController, three pads and a
    // camera pivot, standing on a ground.
    static FishingFPSController Walker(fishingScript rod)
    {
        // A 1-unit-thick ground centred at 587.5 has its top at 588, just under the player at 589,
        // so the CharacterController has something to stand on.
        Box("Ground", new Vector3(0, 587.5f, 0)).GetComponent<BoxCollider>().size = new Vector3(50, 1, 50);
        rod.gameObject.AddComponent<CharacterController>();
        var c = rod.gameObject.AddComponent<FishingFPSController>();
        c.moveTouchPad = Pad("MovePad");
        c.rotateTouchPad = Pad("RotatePad");
        c.castTouchPad = Pad("CastPad");
        c.cameraPivot = Child(rod.gameObject, "Pivot").transform;
        return c;
    }

    // Hangs the hook at (0,580,0), puts a fish beside it and steps until it bites.
    static fishSwim Hooked(fishingScript rod)
    {
        // The fish starts 0.5 along z from the hook, which is close enough that Until sees
        // fishOnHook become true.
        rod.newHook.transform.position = new Vector3(0, 580, 0);
        fishSwim fish = Fish(new Vector3(0, 580, 0.5f));
        Until(() => rod.fishOnHook);
        return fish;
    }

    // A copy of the bait prefab held still at a place.
    static GameObject Bait(fishingScript rod, Vector3 at)
    {
        // Instantiate returns an Object, so the cast is needed. Setting the copy kinematic keeps
        // it from falling, so it stays where the test put it.
        var bait = (GameObject)Object.Instantiate(rod.baitPreFab, at, Quaternion.identity);
        bait.rigidbody.isKinematic = true;
        return bait;
    }

    // Steps until the condition holds, at most n frames; true when it held.
    static string Shown() =>
        string.Join(",", new[] { "MainCamera", "NewGame", "VRText", "FirstPersonPlayer", "PlayerVR" }.Where(n => GameObject.Find(n)));

    [Fact]
    public void J26_FishingStart()
    {
        // The scene loader is replaced so that LoadLevel builds a menu scene: a controller and its
        // texts, a camera, one rod under each of the two player rigs, a fish, and five buttons
        // whose typeOfButton runs 0 to 4.
        Host.sceneLoader = n =>
        {
            var main = Make("GameController", typeof(fishingGameMainScript)).GetComponent<fishingGameMainScript>();
            main.newGameText = Make("NewGame");
            main.vrText = Make("VRText");
            Make("MainCamera");
            foreach (string s in new[] { "FirstPersonPlayer", "PlayerVR" }) Rod().transform.parent = Make(s).transform;
            Fish(new Vector3(0, 560, 0));
            for (int i = 0; i < 5; i++) Make("Button" + i, typeof(fishingStartMenuScript)).GetComponent<fishingStartMenuScript>().typeOfButton = i;
        };
        Host.LoadLevel(0);
        Step();
        // After one frame only the camera and the two texts are shown; both player rigs start
        // hidden.
        Assert.Equal("MainCamera,NewGame,VRText", Shown());
        // Button0 hides the texts in the same frame, and the first-person rig shows two frames
        // later; Button1 then swaps it for the VR rig.
        Tap(GameObject.Find("Button0"));
        Assert.Equal("MainCamera", Shown());
        Step(2);
        Assert.Equal("FirstPersonPlayer", Shown());
        Tap(GameObject.Find("Button1"));
        Step(2);
        Assert.Equal("PlayerVR", Shown());
        Assert.Equal(0, Application.loadedLevel);
        // Button3 loads level 1 while the VR rig stays shown, and Button2 throws bait at once.
        Tap(GameObject.Find("Button3"));
        Step(2);
        Assert.Equal("PlayerVR", Shown());
        Assert.Equal(1, Application.loadedLevel);
        Tap(GameObject.Find("Button2"));
        Assert.True(GameObject.Find("Bait(Clone)"));
        var rod = GameObject.Find("Player").GetComponent<fishingScript>();
        rod.castLine();
        Step(5);
        // After a cast and five frames, Button4 brings the bobber back to Tip.
        Tap(GameObject.Find("Button4"));
        Assert.Equal(Tip, rod.newBobber.transform.position);
    }

    [Fact]
    public void J27_CastAndReel()
    {
        fishingScript rod = Rod();
        GameObject p = rod.gameObject;
        // The spawn marker keeps the rod's starting spot while the player is moved 5 along x; one
        // frame later the player is back at the spawn and the stray bobber has snapped to Tip.
        Make("PlayerSpawn").transform.position = p.transform.position;
        p.transform.position += new Vector3(5, 0, 0);
        rod.newBobber.transform.position = Vector3.zero;
        FishingFPSController c = Walker(rod);
        Joystick move = c.moveTouchPad, turn = c.rotateTouchPad, cast = c.castTouchPad;
        Step();
        Assert.Equal(Tip, p.transform.position + Vector3.up);
        Assert.Equal(Tip, rod.newBobber.transform.position);
        move.Press(new Vector2(0.3f, 0.8f));
        Step(10);
        // Ten frames with the move pad held at (0.3, 0.8) should carry the player 3.2 × 0.2 = 0.64
        // units from the spawn.
        Assert.Equal(3.2f * 0.2f, Vector3.Distance(new Vector3(0, 589, 0), p.transform.position), 4);
        move.Release();
        turn.Press(new Vector2(1, 1));
        Step();
        // One frame on the rotate pad at (1, 1) yaws the player 1.4 degrees and pitches the camera
        // pivot 0.7 degrees.
        Assert.Equal(Mathf.Sin(1.4f * Mathf.Deg2Rad), p.transform.forward.x, 4);
        Assert.Equal(Mathf.Sin(0.7f * Mathf.Deg2Rad), c.cameraPivot.forward.y, 4);
        // With the move pad removed, a second frame still turns the player, for 2.8 degrees in
        // total, so rotation does not depend on the move pad.
        c.moveTouchPad = null;
        Step();
        Assert.Equal(Mathf.Sin(2.8f * Mathf.Deg2Rad), p.transform.forward.x, 4);
        turn.Release();
        c.rotateTouchPad = null;
        c.moveTouchPad = move;
        // Holding the cast pad for six frames throws the bobber more than 0.5 units ahead of
        // lineStart along z; after release it drops to the water line at y 589.
        cast.Press(Vector2.zero);
        Step(6);
        Assert.True(rod.newBobber.transform.position.z > rod.lineStart.position.z + 0.5f);
        cast.Release();
        Until(() => rod.newBobber.transform.position.y == 589);
        fishSwim fish = Fish(rod.newBobber.transform.position - new Vector3(0, 3, 0));
        Until(() => rod.fishOnHook);
        // CarryOutActions snaps the bobber and hook to lineStart in the same call. On the next
        // frame the fish is within 0.02 of the drop zone and fishOnHook is cleared.
        rod.CarryOutActions();
        Assert.Equal(rod.lineStart.position, rod.newBobber.transform.position);
        Assert.Equal(rod.lineStart.position, rod.newHook.transform.position);
        Step();
        Assert.True(Vector3.Distance(rod.fishDropZone.position, fish.transform.position) < 0.02f);
        Assert.False(rod.fishOnHook);
    }

    [Fact]
    public void J28_BobberAndHook()
    {
        fishingScript rod = Rod();
        Transform b = rod.newBobber.transform, h = rod.newHook.transform;
        Step();
        rod.castLine();
        // The bobber stops at y 589 and stays kinematic; five frames later the hook hangs 3 below
        // it, at 586.
        Until(() => b.position.y == 589);
        Assert.True(b.rigidbody.isKinematic);
        Step(5);
        Assert.Equal(586, h.position.y);
        // With canFish false the hook stays put for ten frames.
        rod.canFish = false;
        Vector3 at = h.position;
        Step(10);
        Assert.Equal(at, h.position);
        rod.canFish = true;
        // After 300 frames the hook has moved to sit under the bobber at y 586, within 0.001.
        Step(300);
        Assert.True(Vector3.Distance(new Vector3(b.position.x, 586, b.position.z), h.position) < 1e-3f);
        var bl = b.GetComponent<LineRenderer>();
        var hl = h.GetComponent<LineRenderer>();
        // The bobber's LineRenderer runs from lineStart to the bobber, and the hook's runs from
        // the bobber to the hook.
        Assert.Equal(rod.lineStart.position, bl.GetPosition(0));
        Assert.Equal(b.position, bl.GetPosition(1));
        Assert.Equal(b.position, hl.GetPosition(0));
        Assert.Equal(h.position, hl.GetPosition(1));
    }

    [Fact]
    public void J29_Fish()
    {
        fishingScript rod = Rod();
        fishSwim fish = Fish(new Vector3(0, 560, 0));
        fish.minY = 555;
        fish.maxY = 565;
        for (int i = 0; i < 300; i++)
        {
            Step();
            // The fish is given the range 555 to 565, and the check allows 0.5 of slack on each
            // side on every one of the 300 frames.
            Assert.InRange(fish.transform.position.y, 554.5f, 565.5f);
        }
        // The hook is placed 10 along z from the fish. The bobber is blue before the bite and
        // turns green once the fish is held at the hook.
        rod.newHook.transform.position = fish.transform.position + new Vector3(0, 0, 10);
        Step();
        Assert.Equal(Color.blue, rod.newBobber.renderer.material.color);
        Until(() => rod.fishOnHook);
        Assert.Equal(Color.green, rod.newBobber.renderer.material.color);
        Assert.Equal(rod.newHook.transform.position, fish.transform.position);
        rod.CarryOutActions();
        Step();
        Assert.True(Vector3.Distance(rod.fishDropZone.position, fish.transform.position) < 0.02f);
        // A landed fish has zero velocity, loses its tag, its trigger flag and its fishSwim
        // component.
        Assert.Equal(Vector3.zero, fish.rigidbody.velocity);
        Assert.Equal("Untagged", fish.tag);
        Assert.False(fish.GetComponent<BoxCollider>().isTrigger);
        Assert.Null(fish.gameObject.GetComponent<fishSwim>());
    }

    [Fact]
    public void J30_Bait()
    {
        fishingScript rod = Rod();
        Step();
        rod.throwBait();
        GameObject a = GameObject.Find("Bait(Clone)");
        // Renaming the first copy lets the next Find return the second throw, which is made after
        // lineStart turns 90 degrees.
        a.name = "A";
        rod.lineStart.Rotate(0, 90, 0);
        rod.throwBait();
        GameObject b = GameObject.Find("Bait(Clone)");
        Step(200);
        foreach (GameObject bait in new[] { a, b })
        {
            Assert.True(bait.rigidbody.isKinematic);
            // After 200 frames both baits have stopped as kinematic bodies between y 580 and 588.
            Assert.InRange(bait.transform.position.y, 580, 588);
        }
        // A fish 0.9 along z from bait A picks A within two frames, eats it, and is left at A's
        // last position. After that getBait clears and bait B is untouched.
        fishSwim fish = Fish(a.transform.position + new Vector3(0, 0, 0.9f));
        Step(2);
        Assert.Equal(a, fish.baitToEat);
        Until(() => !a);
        Assert.Equal(a.transform.position, fish.transform.position);
        Step();
        Assert.False(fish.getBait);
        Assert.True(b);
    }

    [Fact]
    public void J31_FishingZone()
    {
        fishingScript rod = Rod();
        rod.gameObject.AddComponent<CharacterController>();
        // The zone trigger sits at (10, 589, 0). Moving the player inside it turns canFish off and
        // hides the pole, and moving back out restores both.
        Box("Zone", new Vector3(10, 589, 0), true, typeof(fishingZoneScript));
        Step();
        rod.transform.position = new Vector3(10, 589, 0);
        Step();
        Assert.False(rod.canFish);
        Assert.False(rod.pole.activeSelf);
        rod.transform.position = new Vector3(0, 589, 0);
        Step();
        Assert.True(rod.canFish);
        Assert.True(rod.pole.activeSelf);
    }

    [Fact]
    public void J32_Water()
    {
        // The water is a 50 by 1 by 50 trigger centred on y 589.
        Box("Water", new Vector3(0, 589, 0), true, typeof(Q_WaterProps)).GetComponent<BoxCollider>().size = new Vector3(50, 1, 50);
        GameObject m = Box("Missle", new Vector3(0, 595, 0), false, typeof(Rigidbody)), d = Box("dirt", new Vector3(5, 595, 0), false, typeof(Rigidbody));
        m.tag = "Missle";
        d.tag = "dirt";
        // A body tagged "Missle" that falls into the water stops at (0, 589, 0) as a kinematic
        // body with zero velocity.
        Until(() => m.rigidbody.isKinematic);
        Assert.Equal(new Vector3(0, 589, 0), m.transform.position);
        Assert.Equal(Vector3.zero, m.rigidbody.velocity);
        // A body tagged "dirt" gets drag 5 and keeps sinking, while its vertical velocity rises,
        // so its fall slows.
        Assert.Equal(5, d.rigidbody.drag);
        float y = d.transform.position.y, v = d.rigidbody.velocity.y;
        Step(10);
        Assert.True(d.transform.position.y < y);
        Assert.True(d.rigidbody.velocity.y > v);
    }

    [Fact]
    public void J33_Boat()
    {
        Box("Boat", new Vector3(0, 0, 5), true, typeof(boatMove));
        GameObject p = Body("Player", Vector3.zero);
        // An untagged body at z 4.5 against the boat trigger leaves the level unchanged; only the
        // Player, moved to z 4, loads level 1.
        Body("Untagged", new Vector3(0, 0, 4.5f));
        Step();
        Assert.Equal(0, Application.loadedLevel);
        p.transform.position = new Vector3(0, 0, 4);
        Step();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void J34_Birds()
    {
        var birds = new[] { 0, 1 }.Select(t => Make("Bird", typeof(Animation), typeof(animationPlay)).GetComponent<animationPlay>()).ToArray();
        // Bird 0 keeps BirdType 0 and is checked for "swim"; bird 1 is set to 1, starts at (50,
        // 20, 0), and is checked for "fly".
        birds[1].BirdType = 1;
        birds[1].transform.position = new Vector3(50, 20, 0);
        float[] path = { 0, 0 };
        for (int i = 0; i < 200; i++)
        {
            Vector3[] was = birds.Select(b => b.transform.position).ToArray();
            Step();
            for (int k = 0; k < 2; k++)
            {
                float moved = Vector3.Distance(was[k], birds[k].transform.position);
                // Each frame a bird moves less than 0.2 units and keeps its height.
                Assert.True(moved < 0.2f + 1e-4f);
                Assert.Equal(was[k].y, birds[k].transform.position.y);
                path[k] += moved;
            }
        }
        Assert.True(birds[0].animation.IsPlaying("swim"));
        Assert.True(birds[1].animation.IsPlaying("fly"));
        // Each bird's path over 200 frames has to exceed 90% of 200 × 0.2 = 36 units, so neither
        // bird may stall for long.
        Assert.All(path, d => Assert.True(d > 0.9f * 200 * 0.2f));
    }

    [Fact]
    public void Hook_HoldsOneFishAtATime()
    {
        fishingScript rod = Rod();
        rod.newHook.transform.position = new Vector3(0, 580, 0);
        // A second fish 5 along z from the hook is made kinematic on the first frame. It is
        // released only after the other fish bites, while the hooked fish stays on the hook for 20
        // frames.
        fishSwim other = Fish(new Vector3(0, 580, 5));
        Step();
        Assert.True(other.rigidbody.isKinematic);
        fishSwim fish = Hooked(rod);
        Step(20);
        Assert.Equal(rod.newHook.transform.position, fish.transform.position);
        Assert.False(other.rigidbody.isKinematic);
        Assert.Equal(Color.green, rod.newBobber.renderer.material.color);
    }

    [Fact]
    public void Fish_IsLandedOnlyAtTheWaterLine()
    {
        fishingScript rod = Rod();
        fishSwim fish = Hooked(rod);
        // With lineStart at 588, below the water line, CarryOutActions leaves the bobber at 589
        // and the fish at 586, still tagged and hooked. Landing works only once the tip is back at
        // 590.
        rod.lineStart.position = new Vector3(0, 588, 0);
        rod.CarryOutActions();
        Step();
        Assert.Equal(589, rod.newBobber.transform.position.y);
        Assert.Equal(new Vector3(0, 586, 0), fish.transform.position);
        Assert.Equal("Enemy", fish.tag);
        Assert.True(rod.fishOnHook);
        rod.lineStart.position = Tip;
        rod.CarryOutActions();
        Step();
        Assert.Equal("Untagged", fish.tag);
        Assert.False(rod.fishOnHook);
    }

    [Fact]
    public void Bait_StopsOnlyInTheBand()
    {
        fishingScript rod = Rod();
        // A bait thrown from y 570 is kinematic after one frame, at about 570.
        rod.lineStart.position = new Vector3(0, 570, 0);
        rod.throwBait();
        GameObject low = GameObject.Find("Bait(Clone)");
        low.name = "Low";
        rod.lineStart.position = new Vector3(0, 600, 0);
        rod.throwBait();
        GameObject high = GameObject.Find("Bait(Clone)");
        Step();
        Assert.True(low.rigidbody.isKinematic);
        Assert.Equal(570, low.transform.position.y, 1);
        // A bait thrown from 600 stays above 580 on every frame until it turns kinematic, and it
        // ends between 579.5 and 588.
        while (!high.rigidbody.isKinematic)
        {
            Assert.True(high.transform.position.y > 580);
            Step();
        }
        Assert.InRange(high.transform.position.y, 579.5f, 588);
    }

    [Fact]
    public void Bait_AChasingFishKeepsToItsFirstBait()
    {
        fishingScript rod = Rod();
        fishSwim fish = Fish(new Vector3(0, 584, 0));
        GameObject first = Bait(rod, new Vector3(0, 584, 0.9f));
        Step();
        // The second bait, added a frame later, lies about 0.67 from the fish, nearer than the
        // first at 0.9, yet the fish keeps chasing the first.
        GameObject second = Bait(rod, new Vector3(0.6f, 584, 0.3f));
        Step();
        Assert.Equal(first, fish.baitToEat);
        Until(() => !first);
        Assert.True(second);
    }

    [Fact]
    public void Zone_StopsTheCastOfThePlayerOnly()
    {
        fishingScript rod = Rod();
        FishingFPSController c = Walker(rod);
        Box("Zone", new Vector3(10, 589, 0), true, typeof(fishingZoneScript));
        // An untagged body inside the zone leaves canFish true.
        Body("Untagged", new Vector3(10, 590, 0));
        Step();
        Assert.True(rod.canFish);
        rod.transform.position = new Vector3(10, 589, 0);
        // While the player stands in the zone, the held cast pad leaves the bobber at Tip; once
        // the player walks out, the same held pad throws it.
        c.castTouchPad.Press(Vector2.zero);
        Step(5);
        Assert.Equal(Tip, rod.newBobber.transform.position);
        rod.transform.position = new Vector3(0, 589, 0);
        Step(5);
        Assert.True(rod.newBobber.transform.position.z > rod.lineStart.position.z + 0.5f);
    }
}
