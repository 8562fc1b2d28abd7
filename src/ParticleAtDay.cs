using UnityEngine;

/*
* Plays the particle system when it is the day
*/
[RequireComponent(typeof(ParticleSystem))]
public class ParticleAtDay : MonoBehaviour
{
    // Sky dome
    public  TOD_Sky         sky;

    /// <summary>
    /// The fade time in secs
    /// </summary>
    public  float           fadeTime = 1.0f;

    // Lerp time value
    private float           lerpTime;

    // Particle emission
    private ParticleSystem  particleComponent;
    /// <summary>
    /// Full emission rate from the inspector; Update scales it by lerpTime, and at zero no new
    /// particles spawn. A fadeTime of 2 gives a two-second fade.
    /// </summary>
    private float           particleEmission;

    // Start is called once
    protected void Start()
    {
        // Set sky
        if (!sky)
        {
            // Falls back to the shared TOD_Sky.Instance when none is assigned.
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
        int day = sky.IsDay ? 1 : -1;

        // Interpolate
        lerpTime = Mathf.Clamp01(lerpTime + day * Time.deltaTime / fadeTime);

        // Emission
        particleComponent.emissionRate = Mathf.Lerp(0.0f, particleEmission, lerpTime);
    }
}
