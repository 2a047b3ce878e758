/*
 * Static properties hand out the clips of the last SoundManager to wake, and PlaySound plays one
 * through its AudioSource, so callers never hold a reference to the manager.
 */
using UnityEngine;

/// <summary>
/// Plays the interface sounds; with no SoundManager in the scene nothing is played.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource audioSource;
    public AudioClip clickSound;
    public AudioClip purchaseSound;
    public AudioClip drummRollSound;

    public static AudioClip clickSoundPreset
    {
        get
        {
            // Unity's null check counts a destroyed manager as absent, so the presets give null
            // until a new one wakes.
            return instance ? instance.clickSound : null;
        }
    }

    public static AudioClip purchaseSoundPreset
    {
        get
        {
            return instance ? instance.purchaseSound : null;
        }
    }

    public static AudioClip drummRollSoundPreset
    {
        get
        {
            return instance ? instance.drummRollSound : null;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public static void PlaySound(AudioClip preset)
    {
        if (instance)
        {
            // PlayOneShot plays over any sound already going instead of replacing it.
            instance.audioSource.PlayOneShot(preset);
        }
    }
}
