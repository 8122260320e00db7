// Stand-in for the small types of UnityEngine that the game's scripts use (maths, time, input,
// saved settings, screen, camera, materials, sound, resources, logging): not Unity, only the
// members called, each doing its plain work.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        // Unity's equality: approximately equal.
        public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f) return target;
            return current + toTarget * (maxDistanceDelta / distance);
        }
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta) return target;
            return current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int minInclusive, int maxExclusive) { return random.Next(minInclusive, maxExclusive); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
    }

    public enum KeyCode { None, Return, Escape, Space }

    public static class Input
    {
        /// <summary>
        /// The mouse is always at the origin in this stub, unlike Unity, which reports the
        /// pointer's screen position.
        /// </summary>
        public static Vector3 mousePosition { get { return new Vector3(0, 0, 0); } }
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class Debug
    {
        /// <summary>
        /// Always false in this stub, unlike Unity, where it is true in the Editor and in
        /// development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string productName = "Puzzle";
        public static void Quit() { Engine.QuitRequested = true; }
    }

    // Kept in a file beside the program, so that what is saved survives a restart.
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                return prefs;
            }
        }

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllText(path, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return Prefs.TryGetValue(key, out value) && int.TryParse(value, out int i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(path);
        }
    }

    public struct Resolution
    {
        public int width, height;
        public override string ToString() { return width + " x " + height; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed list of three in this stub, unlike Unity, which lists the modes the monitor
        /// supports.
        /// </summary>
        public static readonly Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 },
        };
        public static bool fullScreen = true;
        public static Resolution currentResolution = resolutions[2];

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Material : Object
    {
        readonly HashSet<string> keywords = new HashSet<string>();
        public Material(string name) { this.name = name; }
        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Animator : Behaviour { }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Sound plays in real time, whatever the time scale.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double startedAt = double.NegativeInfinity;

        public void Play() { startedAt = Engine.realtime; }
        public bool isPlaying { get { return clip != null && Engine.realtime < startedAt + clip.length; } }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    // Reads the Resources folder that is copied beside the program; only text files are served.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // A T other than TextAsset gives null here, and so does a text asset saved as anything
            // but .txt, unlike Unity, which loads either.
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
