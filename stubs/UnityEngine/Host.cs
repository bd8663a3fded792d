// A plain stand-in for the Unity player's loop, not Unity's code: it runs frames, coroutines and input
// for the scripts in src/, and holds the build settings (a scene builder per build index).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f; // one frame, and one physics step
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        static int frameCount;

        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToArray()) Object.Destroy(g);
            routines.Clear();
            Physics2D.touching.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
            Application.quitRequested = false;
        }

        public static void Press(KeyCode key)
        {
            if (Input.held.Add(key)) Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (Input.held.Remove(key)) Input.up.Add(key);
        }

        // the inspector's part: sets a serialized field, private ones included
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        // runs frames until the count, or until the game asked to quit
        public static void Frames(int count)
        {
            for (int i = 0; i < count && !Application.quitRequested; i++) Frame();
        }

        static void Frame()
        {
            frameCount++;
            Time.unscaledTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (b.live && !b.started) { b.started = true; b.Send("Start"); }
            if (Time.timeScale > 0)
            {
                // Exactly one physics step per frame here; Unity runs as many fixed steps as
                // elapsed time needs, possibly none or several.
                foreach (MonoBehaviour b in Behaviours()) if (b.live) b.Send("FixedUpdate");
                Physics2D.Step();
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.live) b.Send("Update");
            foreach (var r in routines.ToArray())
            {
                if (r.frame == frameCount || r.routine.Current is WaitForSeconds w && Time.time < w.end
                    || r.routine.Current is WaitForSecondsRealtime u && Time.unscaledTime < u.end
                    || r.routine.Current is WaitForFixedUpdate && Time.timeScale == 0) continue;
                routines.Remove(r);
                if (!r.owner.destroyed && r.owner.gameObject.activeInHierarchy) StartCoroutine(r.owner, r.routine);
            }
            Input.down.Clear();
            Input.up.Clear();
        }

        static MonoBehaviour[] Behaviours() => GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();

        // runs a coroutine to its next yield
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, frameCount));
        }
    }
}
