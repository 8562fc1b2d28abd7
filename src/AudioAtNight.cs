using UnityEngine;

/*
* Plays the audio when it is the night
*/
[RequireComponent(typeof(AudioSource))]
public class AudioAtNight : MonoBehaviour
{
    // Sky dome
    public  TOD_Sky     sky;

    /// <summary>
    /// The fade time in secs
    /// </summary>
    public float fadeTime = 1.0f;

    // Lerp time value
    private float       lerpTime;

    // Audio volume
    private AudioSource audioComponent;
    /// <summary>
    /// Full volume, read before muting so the mute cannot overwrite it; a fadeTime of 2 gives a
    /// two-second fade.
    /// </summary>
    private float       audioVolume;

    // Start is called once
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
        if (!sky.IsNight)
        {
            // Muted outside the night, after the full level has already been saved.
            audioComponent.volume = 0.0f;
        }
    }

    // Update
    protected void Update()
    {
        // Target value
        int night = sky.IsNight ? 1 : -1;

        // Interpolate
        lerpTime = Mathf.Clamp01(lerpTime + night * Time.deltaTime / fadeTime);

        // Volume
        audioComponent.volume = Mathf.Lerp(0.0f, audioVolume, lerpTime);
    }
}
