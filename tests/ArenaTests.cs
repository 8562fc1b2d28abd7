using UnityEngine;
using Xunit;

public class ArenaTests : Scene
{
    [Fact]
    public void J03_ArenaGun()
    {
        var game = Controller<SmashTVGameController>("restartScreen", "exitScreen", "DeathScreen", "BloodScreen", "PlayerVR", "AssaultGun", "adMobObject");
        GameObject.Find("adMobObject").AddComponent<adMobScript>();
        var gun = Gun<LaserScript>(new Vector3(0, 1, 0));
        gun.mobile = false;
        var cube = Body("CubeTarget", new Vector3(0, 1, 5), typeof(cubeScript));
        cube.GetComponent<cubeScript>().health = 0;
        Step();
        Input.SetButton("Fire1", true);
        Step();
        Assert.True(gun.GetComponent<LineRenderer>().enabled);
        Assert.Equal(new Vector3(0, 1, 4.5f), gun.GetComponent<LineRenderer>().GetPosition(1));
        Assert.Equal(-1, cube.GetComponent<cubeScript>().health);
        Step();
        Assert.False(cube);
        Assert.False(gun.GetComponent<LineRenderer>().enabled);
    }

    [Fact]
    public void J14_Walls()
    {
        Box("Wall", new Vector3(0, 0, 4), true, typeof(WallCollider));
        GameObject missile = Box("Missle", Vector3.zero, true, typeof(Rigidbody));
        missile.tag = "Missle";
        missile.rigidbody.useGravity = false;
        missile.rigidbody.velocity = new Vector3(0, 0, 50);
        Step(2);
        Assert.True(missile);
        Step();
        Assert.False(missile);
    }
}
