using UnityEngine;

/*
* Plays the audio when it is the day
*/
[RequireComponent(typeof(AudioSource))]
public class AudioAtDay : MonoBehaviour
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
    /// Update scales this full volume by lerpTime; a fadeTime of 2 makes a full fade take two
    /// seconds.
    /// </summary>
    private float       audioVolume;

    /// <summary>
    /// The volume is read before any muting, so the remembered full level is not overwritten by
    /// zero.
    /// </summary>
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
        if (!sky.IsDay)
        {
            audioComponent.volume = 0.0f;
        }
    }

    // Update
    protected void Update()
    {
        // Target value
        int day = sky.IsDay ? 1 : -1;

        // Interpolate
        lerpTime = Mathf.Clamp01(lerpTime + day * Time.deltaTime / fadeTime);

        // Volume
        audioComponent.volume = Mathf.Lerp(0.0f, audioVolume, lerpTime);
    }
}
