// Stand-in for the game engine (UnityEngine): its value types and the components the scripts
// use. Nothing is drawn or played: renderers and text only hold what they would show.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).x * (a - b).x + (a - b).y * (a - b).y + (a - b).z * (a - b).z < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void Play() { Debug.Log("AudioSource.Play " + name); }
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, int> parameters = new System.Collections.Generic.Dictionary<string, int>();
        /// <summary>
        /// Values are only stored; the engine also logs a warning when the controller has no
        /// parameter of that name.
        /// </summary>
        public void SetInteger(string name, int value) { parameters[name] = value; }
    }

    public class Camera : Behaviour
    {
        public float aspect = 0.5625f;
        /// <summary>
        /// Returns the Camera of the first active object tagged MainCamera, or null when that
        /// object has none; the engine returns the first enabled Camera among all tagged objects.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum KeyCode { Space, Escape, F5 }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Host.released.Contains(key); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        internal static float time;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return min >= max ? min : random.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max itself never comes back; the engine's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.log.Add(message + ""); }
    }

    // Saved settings, kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly System.Collections.Generic.Dictionary<string, int> ints = new System.Collections.Generic.Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Host.assets.TryGetValue(path, out Object asset) ? asset : null;
        }
    }

    public static class Application
    {
        public static string dataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "Assets");
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is swapped at the start of the next frame, as the engine does.
        public static void LoadScene(string sceneName)
        {
            Host.scene = sceneName;
            Host.loadPending = true;
        }
    }
}
