// Stand-in for the touch joystick of the engine's mobile assets: a pad that a touch presses at a
// position (each axis -1 to 1) and lets go.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public Vector2 position;
    public int tapCount;
    bool fingerDown;

    public bool IsFingerDown() => fingerDown;

    public void Press(Vector2 at)
    {
        fingerDown = true;
        position = at;
        tapCount = 1;
    }

    public void Release()
    {
        fingerDown = false;
        position = Vector2.zero;
        tapCount = 0;
    }
}
