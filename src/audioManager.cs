/*
 * Plays music and sound effects through one persistent singleton that holds two AudioSources: one
 * that loops music and one for overlapping one-shot effects. Clips are loaded from Resources by
 * path on each play. Both volumes are stored in PlayerPrefs, default to 1, and are applied as soon
 * as they are set.
 */
using UnityEngine;

/// <summary>
/// Main music (looping) and sound effects from Resources; both volumes are kept in PlayerPrefs.
/// </summary>
public class audioManager : MonoBehaviour
{
    static audioManager instance;

    AudioSource mainSource;
    AudioSource effectSource;

    public static audioManager GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "audioManager";
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent(typeof(audioManager)) as audioManager;
        }
        return instance;
    }

    void Awake()
    {
        // Awake runs during AddComponent, so both sources exist before GetInstance returns.
        mainSource = gameObject.AddComponent<AudioSource>();
        mainSource.loop = true;
        mainSource.volume = GetVolume(true);
        effectSource = gameObject.AddComponent<AudioSource>();
        effectSource.volume = GetVolume(false);
    }

    public void PlaySoundEffect(string path)
    {
        AudioClip clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
        // PlayOneShot lets effects overlap without cutting off one another.
        effectSource.PlayOneShot(clip);
    }

    public void PlayMainMuisc(string path)
    {
        mainSource.clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
        // This replaces the clip and restarts the music, even when the same path is already
        // playing.
        mainSource.Play();
    }

    public float GetVolume(bool isMain)
    {
        return PlayerPrefs.GetFloat(isMain ? "mainVolume" : "effectVolume", 1);
    }

    public void SetVolume(float volume, bool isMain)
    {
        PlayerPrefs.SetFloat(isMain ? "mainVolume" : "effectVolume", volume);
        if (isMain)
        {
            // The new volume reaches the playing source at once, and the saved value is applied
            // again on the next start.
            mainSource.volume = volume;
        }
        else
        {
            effectSource.volume = volume;
        }
    }
}
