using UnityEngine;

/*
* Plays the particle system when it is at a certain type of weather
*/
[RequireComponent(typeof(ParticleSystem))]
public class ParticleAtWeather : MonoBehaviour
{
    // Sky dome
    public  TOD_Sky         sky;
    /// <summary>
    /// The single weather in which particles are emitted; any other weather fades emission out.
    /// </summary>
    public  TOD_WeatherType type;

    /// <summary>
    /// The fade time in secs
    /// </summary>
    public  float           fadeTime = 1.0f;

    // Lerp time value
    private float           lerpTime;

    // Particle emission
    private ParticleSystem  particleComponent;
    /// <summary>
    /// Full emission rate, scaled by lerpTime; at zero no new particles spawn. A fadeTime of 2
    /// gives a two-second fade.
    /// </summary>
    private float           particleEmission;

    // Start is called once
    protected void Start()
    {
        // Set sky
        if (!sky)
        {
            // Falls back to the shared sky.
            sky = TOD_Sky.Instance;
        }
            
        // Cache componnents
        particleComponent = GetComponent<ParticleSystem>();

        // Remember current emission
        particleEmission = particleComponent.emissionRate;
    }

    // Update
    protected void Update()
    {
        // Target value
        int weather = sky.Components.Weather.Weather == type ? 1 : -1;

        // Interpolate
        lerpTime = Mathf.Clamp01(lerpTime + weather * Time.deltaTime / fadeTime);

        // Emission
        particleComponent.emissionRate = Mathf.Lerp(0.0f, particleEmission, lerpTime);
    }
}
