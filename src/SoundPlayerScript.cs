using UnityEngine;

/// <summary>
/// Plays the button sounds through the AudioSource on LevelHandler.
/// </summary>
public class SoundPlayerScript : MonoBehaviour
{
    public AudioClip runWalkToggleSound;
    public AudioClip buttonClickSound;
    private AudioSource source;

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void PlayRunWalkToggleSound()
    {
        source.PlayOneShot(runWalkToggleSound);
    }

    public void PlayButtonClickSound()
    {
        source.PlayOneShot(buttonClickSound);
    }
}
