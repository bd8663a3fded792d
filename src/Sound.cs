using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound //any variable that can be modified should be in here
{
    public string name; //the sound name

    public AudioClip clip; //the audio clip

    [Range(0f, 1f)]
    public float volume = 1f; //the volume, default is 1

    /// <summary>
    /// The range starts at 0.1, so pitch can't be set to zero in the inspector.
    /// </summary>
    [Range(0.1f, 3f)]
    public float pitch = 1f; //pitch, default is 1

    [Range(0f, 2f)]
    public float volumeVarience; //more randomization on the volume

    [Range(0f, 2f)]
    public float pitchVarience; //the more randomization on the pitch

    public bool loop = false; //if the sound is looping

    /// <summary>
    /// Set at runtime, not in the inspector; each Sound holds one source.
    /// </summary>
    [HideInInspector]
    public AudioSource source; //the series of audiosources in each instance
}
