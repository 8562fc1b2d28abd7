using UnityEngine;

/*
* Shows the light when it is at a certain type of weather
*/
[RequireComponent(typeof(Light))]
public class LightAtWeather : MonoBehaviour
{
    // Sky dome
    public  TOD_Sky         sky;
    /// <summary>
    /// The single weather in which this light shines; any other weather fades it out.
    /// </summary>
    public  TOD_WeatherType type;

    /// <summary>
    /// The fade time in secs
    /// </summary>
    public float fadeTime = 1.0f;

    // Lerp time value
    private float           lerpTime;

    // Light intensity
    private Light           lightComponent;
    /// <summary>
    /// Full intensity from the inspector, scaled by lerpTime and disabled at zero; a fadeTime of 2
    /// gives a two-second fade.
    /// </summary>
    private float           lightIntensity;

    // Start
    protected void Start()
    {
        // Set sky
        if (!sky)
        {
            // Falls back to the shared sky.
            sky = TOD_Sky.Instance;
        }

        // Cache source component
        lightComponent = GetComponent<Light>();

        // Remember current intensity
        lightIntensity = lightComponent.intensity;
    }

    // Update
    protected void Update()
    {
        // Target value
        int weather = sky.Components.Weather.Weather == type ? 1 : -1;

        // Interpolate
        lerpTime = Mathf.Clamp01(lerpTime + weather * Time.deltaTime / fadeTime);

        // Intensity
        lightComponent.intensity = Mathf.Lerp(0.0f, lightIntensity, lerpTime);

        // Visibilty
        lightComponent.enabled = lightComponent.intensity > 0.0f;
    }
}
