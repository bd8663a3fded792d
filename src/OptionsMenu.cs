using UnityEngine;
using UnityEngine.Audio;

public class OptionsMenu : MonoBehaviour
{
    public AudioMixer mixer; //has all the main menu music and sounds, set in inspector

    public void SetVolume (float volume)
    {
        // Slider value to decibels, e.g. 1 gives 0 dB and 0.5 about -6 dB.
        mixer.SetFloat("Vol", Mathf.Log10(volume) * 20); //grabs volume and puts it in an exposed mixer variable
    }

}
