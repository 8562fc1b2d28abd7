using UnityEngine;
using Xunit;

public class ArenaTests : Scene
{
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
