// Stand-in for the Unity engine, not the engine itself: the plain types, bodies, input, assets and
// services that the scripts in src/ call. Sounds are printed, particles only marked as playing.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 down => new Vector2(0, -1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public void Normalize()
        {
            float length = (float)System.Math.Sqrt(x * x + y * y);
            this = length > 0 ? this * (1 / length) : zero;
        }

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public enum KeyCode { A, D, S, W, Space }

    public static class Input
    {
        internal static bool click;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) => Host.Keys.Contains(key);

        public static bool GetMouseButtonDown(int button) => button == 0 && click;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float value => (float)random.NextDouble();

        /// <summary>
        /// Range never returns max here, because NextDouble stays below 1. Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) => min + value * (max - min);
    }

    public static class LayerMask
    {
        /// <summary>The project's layer names by number, as the host sets them.</summary>
        public static readonly string[] names = new string[32];

        public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void LogWarning(object message) => System.Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => System.Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static string dataPath { get; set; }
        public static string persistentDataPath { get; set; }

        /// <summary>
        /// Quit only sets Host.Quit; the Unity player would close.
        /// </summary>
        public static void Quit() => Host.Quit = true;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => assets.GetValueOrDefault(path) as T;

        public static T[] LoadAll<T>(string path) where T : Object =>
            assets.Where(a => a.Key.StartsWith(path + "/")).Select(a => a.Value).OfType<T>().ToArray();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json writes public fields and properties but skips private [SerializeField]
        /// fields. Unity's JsonUtility writes serialized fields and no properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), fields);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, fields);
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Rigidbody2D : Component
    {
        Vector2 force;
        public Vector2 velocity;
        public float gravityScale = 1;

        public void AddForce(Vector2 added) => force += added;

        internal void Step(float deltaTime)
        {
            velocity += (force + new Vector2(0, -9.81f * gravityScale)) * deltaTime;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * deltaTime);
        }
    }

    public class Rigidbody : Component
    {
        Vector3 force;
        public Vector3 velocity;

        public void AddForce(Vector3 added) => force += added;

        /// <summary>
        /// No gravity acts on this body, unlike Unity's Rigidbody, whose useGravity is on by
        /// default.
        /// </summary>
        internal void Step(float deltaTime)
        {
            velocity += force * deltaTime;
            force = Vector3.zero;
            transform.position += velocity * deltaTime;
        }
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Collider2D collider => gameObject.GetComponent<Collider2D>();
    }

    public class Camera : Component
    {
        const float PixelsPerUnit = 100;

        /// <summary>
        /// The first camera in the scene counts as main, rather than the one tagged MainCamera as
        /// in Unity.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        /// <summary>
        /// Divides by a fixed 100 and ignores the camera's x and y, where Unity projects the point
        /// through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 point) =>
            new Vector3(point.x / PixelsPerUnit, point.y / PixelsPerUnit, transform.position.z);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("Sound: " + clip.name);
    }

    public class SpriteRenderer : Component
    {
    }
}

namespace TMPro
{
    // Stand-in for TextMeshPro's UI label: a component that holds its text.
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; }
    }
}
