// A plain stand-in for the Unity engine, not Unity's code: written from the calls of the scripts in src/.
// Time, input, maths and the small engine types the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get; internal set; } = Host.FrameTime;
        public static float fixedDeltaTime = Host.FrameTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode { A, D, S, W, Space, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0 }

    // the project's input settings: axes and buttons bound to keys
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>
        {
            ["Jump"] = new[] { KeyCode.Space }, ["Crouch"] = new[] { KeyCode.S, KeyCode.DownArrow },
            ["Horizontal-"] = new[] { KeyCode.A, KeyCode.LeftArrow }, ["Horizontal+"] = new[] { KeyCode.D, KeyCode.RightArrow },
            ["Vertical-"] = new[] { KeyCode.S, KeyCode.DownArrow }, ["Vertical+"] = new[] { KeyCode.W, KeyCode.UpArrow },
        };

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Only button 0 matches a key here, so other mouse buttons always give false in this stub,
        /// unlike Unity, which reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetButton(string name) => buttons[name].Any(GetKey);
        public static bool GetButtonDown(string name) => buttons[name].Any(GetKeyDown);
        public static bool GetButtonUp(string name) => buttons[name].Any(GetKeyUp);
        public static float GetAxisRaw(string name) => (GetButton(name + "+") ? 1 : 0) - (GetButton(name + "-") ? 1 : 0);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        internal float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        /// <summary>
        /// z is dropped and only x and y are normalized in this stub, unlike Unity, which
        /// normalizes all three components.
        /// </summary>
        public Vector3 normalized => ((Vector2)this).normalized;
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Log10(float f) => MathF.Log10(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// NextDouble is below 1, so max is never returned in this stub, unlike Unity's float
        /// Range, which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; } // the host loop stops running frames; the process is never ended
        public static void Quit() => quitRequested = true;
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { } // editor drawing
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class WaitForSeconds
    {
        internal readonly float end;
        public WaitForSeconds(float seconds) { end = Time.time + seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float end;
        public WaitForSecondsRealtime(float seconds) { end = Time.unscaledTime + seconds; }
    }

    public class WaitForFixedUpdate { } // resumes after the next physics step, so not while time stands still
}
