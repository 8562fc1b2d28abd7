using UnityEngine;

/*
* Plays the audio when it is at a certain type of weather
*/
[RequireComponent(typeof(AudioSource))]
public class AudioAtWeather : MonoBehaviour
{
    // Sky dome
    public  TOD_Sky         sky;
    /// <summary>
    /// The single weather during which this audio plays; any other weather fades it out.
    /// </summary>
    public  TOD_WeatherType type;

    /// <summary>
    /// The fade time in secs
    /// </summary>
    public float fadeTime = 1.0f;

    // Lerp time value
    private float           lerpTime;

    // Audio volume
    private AudioSource     audioComponent;
    /// <summary>
    /// Full volume, read before muting so the mute cannot overwrite it; a fadeTime of 2 gives a
    /// two-second fade.
    /// </summary>
    private float           audioVolume;

    // Start
    protected void Start()
    {
        // Set sky
        if (!sky)
        {
            // Falls back to the shared TOD_Sky.Instance when none is assigned.
            sky = TOD_Sky.Instance;
        }

        // Cache source component
        audioComponent = GetComponent<AudioSource>();

        // Remember current volume
        audioVolume = audioComponent.volume;

        // Mute audio at start
        if (sky.Components.Weather.Weather != type)
        {
            audioComponent.volume = 0.0f;
        }
    }

    // Update
    protected void Update()
    {
        // Target value
        int weather = sky.Components.Weather.Weather == type ? 1 : -1;

        // Interpolate
        lerpTime = Mathf.Clamp01(lerpTime + weather * Time.deltaTime / fadeTime);

        // Volume
        audioComponent.volume = Mathf.Lerp(0.0f, audioVolume, lerpTime);
    }
}
