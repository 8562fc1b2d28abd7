using UnityEngine;

/*
* Loads the sky parameters from a file
*/
public class LoadSkyFromFile : MonoBehaviour
{
    // Sky dome
    public  TOD_Sky     sky;
    // File with the parameters to load
    public TextAsset    textAsset;

    // Load
    protected void Start()
    {
        // Set sky
        if (!sky)
        {
            // Falls back to the shared sky.
            sky = TOD_Sky.Instance;
        }

        // Load parameters
        if (textAsset)
        {
            // With no file assigned, the sky keeps its current parameters.
            sky.LoadParameters(textAsset.text);
        }
    }
}
