// Stand-in for the Unity engine's value types, statics, assets and attributes that the scripts
// call; sounds and effects print one line each so a run shows them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

        /// <summary>t is clamped to 0..1.</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return a + (b - a) * t;
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This stub's identity has no components and comes back as a default struct, whereas
        /// Unity's identity is the rotation (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>Keys the host presses, holds and releases; a press is down for the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();
        public static string[] JoystickNames = new string[0];

        public static void Press(string key) { pressed.Add(key); }
        public static void Hold(string key) { held.Add(key); pressed.Add(key); }
        public static void Release(string key) { held.Remove(key); }
        public static void ReleaseAll() { held.Clear(); pressed.Clear(); }

        internal static void NextFrame()
        {
            down = new HashSet<string>(pressed);
            pressed.Clear();
        }

        public static bool GetKeyDown(string key) { return down.Contains(key); }
        public static bool GetKey(string key) { return held.Contains(key) || down.Contains(key); }
        public static string[] GetJoystickNames() { return JoystickNames; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, WSAPlayerARM, WSAPlayerX64, WSAPlayerX86, Switch, XboxOne }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static string loadedLevelName { get { return Engine.SceneName; } }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Console.WriteLine(message + " (" + context.name + ")"); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
    }

    /// <summary>Preferences kept as key=value lines in a file, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        public static string FilePath = Path.Combine(Path.GetTempPath(), "playerprefs.txt");

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, string>();
            return File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
        }

        public static string GetString(string key)
        {
            return Read().TryGetValue(key, out string value) ? value : "";
        }

        /// <summary>
        /// Every call reads the whole file, changes one key and rewrites the file at once, whereas
        /// Unity keeps changes in memory until PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public struct AnimatorStateInfo { }

    public enum HideFlags { None, HideAndDontSave }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { Debug.Log("[sound] " + name + ": " + clip?.name + " at " + volumeScale); }
        public void Play() { Debug.Log("[sound] " + name + ": " + clip?.name); }
        public void Stop() { Debug.Log("[sound] " + name + ": stop"); }
    }

    public class ParticleSystem : Component
    {
        public void Play() { Debug.Log("[particles] " + name + " at " + (Vector2)transform.position); }
    }

    /// <summary>An axis-aligned box of size around the object's position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class Texture : Object { }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A film of a given length; it plays, without pictures, until that much game time has passed.</summary>
    public class MovieTexture : Texture
    {
        public AudioClip audioClip;
        readonly float duration;
        float startTime = float.NaN;

        public MovieTexture(string name, float duration, AudioClip audioClip)
        {
            this.name = name;
            this.duration = duration;
            this.audioClip = audioClip;
        }

        public void Play()
        {
            startTime = Time.time;
            Debug.Log("[film] " + name + " plays for " + duration + " s");
        }

        public bool isPlaying { get { return Time.time - startTime < duration; } }
    }

    public class RenderTexture : Texture
    {
        public int width, height;
        internal Texture source;
        internal Material material;
        public RenderTexture(int width, int height) { this.width = width; this.height = height; }
    }

    public static class Graphics
    {
        /// <summary>
        /// Only records the source and material on dest and draws nothing, whereas Unity renders
        /// the source through the material into dest.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat = null)
        {
            dest.source = source;
            dest.material = mat;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed to true here, so image-effect scripts never take their unsupported branch.
        /// </summary>
        public static bool supportsImageEffects = true;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        /// <summary>
        /// Any name gives a shader, made and cached on first request, whereas Unity returns null
        /// for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader shader)) shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(string property, float value) { properties[property] = value; }
        public void SetVector(string property, Vector4 value) { properties[property] = value; }
        public void SetColor(string property, Color value) { properties[property] = value; }
    }

    public class Renderer : Component
    {
        public Material material = new Material(Shader.Find("Standard"));
    }

    /// <summary>Linear between keys, held at the first and last key outside them.</summary>
    public class AnimationCurve
    {
        readonly SortedList<float, float> keys = new SortedList<float, float>();

        public int AddKey(float time, float value)
        {
            keys[time] = value;
            return keys.IndexOfKey(time);
        }

        /// <summary>
        /// Unity's curves follow each key's tangents between keys, so results match here only for
        /// curves whose keys have linear tangents.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Count == 0) return 0f;
            if (time <= keys.Keys[0]) return keys.Values[0];
            for (int i = 1; i < keys.Count; i++)
                if (time <= keys.Keys[i])
                {
                    float t = (time - keys.Keys[i - 1]) / (keys.Keys[i] - keys.Keys[i - 1]);
                    return keys.Values[i - 1] + (keys.Values[i] - keys.Values[i - 1]) * t;
                }
            return keys.Values[keys.Count - 1];
        }
    }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.SceneName }; }

        /// <summary>The scene is swapped at the end of the frame, through the host's loader.</summary>
        public static void LoadScene(string name) { Engine.LoadLater(name); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Sprite sprite; }
    public class Text : Behaviour { public string text = ""; }
    public class Button : Behaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
}
