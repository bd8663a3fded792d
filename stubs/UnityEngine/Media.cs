// A plain stand-in for Unity's animation, rendering, audio and scene loading, and for TextMeshPro's text:
// not their code, written from the calls of the scripts in src/. Animation controllers and art are not rebuilt.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> values = new Dictionary<string, object>(); // kept for the host to read
        string state = "";
        public void SetTrigger(string name) => values[name] = true;
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void Play(string stateName) => state = stateName; // the host plays the state a controller would
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => name == state;
    }

    public class Sprite : Object
    {
        public Vector2 size;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color;
        /// <summary>
        /// Only the sprite's size, with no center and no scale from the transform; Unity's renderer
        /// bounds are the world-space box around what is drawn.
        /// </summary>
        public Bounds bounds => new Bounds { size = sprite == null ? Vector3.zero : (Vector3)sprite.size };
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        float? startedAt;
        /// <summary>
        /// Pitch is ignored here; in Unity a clip at pitch 2 ends in half its length.
        /// </summary>
        public bool isPlaying => startedAt != null && (loop || Time.unscaledTime < startedAt + clip.length);
        public void Play() => startedAt = Time.unscaledTime;
        public void Stop() => startedAt = null;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Always true; Unity returns false when the mixer has no exposed parameter of that name.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int active;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // at once: every object not kept is destroyed, then the scene's builder runs
        public static void LoadScene(int buildIndex)
        {
            foreach (GameObject g in GameObject.all.ToArray())
            {
                Transform root = g.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.kept) Object.Destroy(g);
            }
            active = buildIndex;
            Host.scenes[buildIndex]();
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
    }
}
