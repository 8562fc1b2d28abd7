// Stand-in for the VR viewer SDK: only the viewer's trigger, false until it is pressed.
public class Cardboard
{
    public static readonly Cardboard SDK = new Cardboard();

    public bool CardboardTriggered { get; set; }
}
