using UnityEngine;

/*
* Shows the light when it is the day
*/
[RequireComponent(typeof(Light))]
public class LightAtDay : MonoBehaviour
{
    // Sky dome
    public  TOD_Sky sky;

    /// <summary>
    /// The fade time in secs
    /// </summary>
    public float fadeTime = 1.0f;

    // Lerp time value
    private float   lerpTime;

    // Light intensity
    private Light   lightComponent;
    /// <summary>
    /// Full intensity from the inspector; Update scales it by lerpTime and disables the light once
    /// the result is zero. A fadeTime of 2 gives a two-second fade.
    /// </summary>
    private float   lightIntensity;

    protected void Start()
    {
        // Set sky
        if (!sky)
        {
            // Falls back to the shared TOD_Sky.Instance when none is assigned.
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
        int day = sky.IsDay ? 1 : -1;

        // Interpolate
        lerpTime = Mathf.Clamp01(lerpTime + day * Time.deltaTime / fadeTime);

        // Intensity
        lightComponent.intensity = Mathf.Lerp(0.0f, lightIntensity, lerpTime);

        // Visibilty
        lightComponent.enabled = lightComponent.intensity > 0.0f;
    }
}
