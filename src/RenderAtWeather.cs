using UnityEngine;

/*
* Makes the renderer component visible when it is at a certain weather
*/
[RequireComponent(typeof(Renderer))]
public class RenderAtWeather : MonoBehaviour
{
    // Sky dome
    public  TOD_Sky         sky;
    /// <summary>
    /// Only this weather shows the renderer.
    /// </summary>
    public  TOD_WeatherType type;

    private Renderer        rendererComponent;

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
    /// Switches instantly every frame, with no fade.
    /// </summary>
    protected void Update()
    {
        // Update visibility
        rendererComponent.enabled = sky.Components.Weather.Weather == type;
    }
}
