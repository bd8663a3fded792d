using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds; //every sound in the game, set in the inspector

    private void Awake()
    {
        DontDestroyOnLoad(gameObject); //sounds carry on between levels
        foreach (Sound s in sounds) //each sound gets its own audio source
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        // Names must match exactly; an unknown name gives null and the next line throws.
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        // A variance of 0.2 scales the volume by anything between 0.9 and 1.1.
        s.source.volume = s.volume * (1f + Random.Range(-s.volumeVarience / 2f, s.volumeVarience / 2f)); //a little different each time
        s.source.pitch = s.pitch * (1f + Random.Range(-s.pitchVarience / 2f, s.pitchVarience / 2f));
        s.source.Play();
    }

    public void Stop(string name)
    {
        System.Array.Find(sounds, sound => sound.name == name).source.Stop();
    }

    /// <summary>
    /// The index follows the order of the sounds array, so reordering it changes which sound is
    /// checked.
    /// </summary>
    public bool IsThisSoundPlaying(int index) //checks a sound by its place in the array
    {
        return sounds[index].source.isPlaying;
    }
}
