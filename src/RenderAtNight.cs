using UnityEngine;

/*
* Makes the renderer component visible when it is the night
*/
[RequireComponent(typeof(Renderer))]
public class RenderAtNight : MonoBehaviour
{
    // Sky dome
    public  TOD_Sky     sky;

    private Renderer    rendererComponent;

    protected void Start()
    {
        // Set sky
        if (!sky)
        {
            // Falls back to the shared sky.
            sky = TOD_Sky.Instance;
        }
        
        // Chache component
        rendererComponent = GetComponent<Renderer>();
    }

    /// <summary>
    /// Visibility follows the sky state every frame, switching instantly with no fade.
    /// </summary>
    protected void Update()
    {
        // Update visibility
        rendererComponent.enabled = sky.IsNight;
    }
}
