// Stand-in for the Unity engine, not the engine itself: one scene of objects and the frame that runs
// their scripts. It renders nothing and simulates no collisions; the host reports contacts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// A destroyed object still converts to true here, while Unity's conversion gives false
        /// once the object is destroyed.
        /// </summary>
        public static implicit operator bool(Object obj) => obj is not null;

        /// <summary>Puts into the scene a copy with each component's field values; the copies are not started yet.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            foreach (Component component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            return copy;
        }

        /// <summary>The object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj) => Host.destroyed.Add((GameObject)obj);

        public static T[] FindObjectsOfType<T>() =>
            Host.Active().SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.scene.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// The Transform is not in the component list, so GetComponent&lt;Transform&gt;() gives
        /// null here, unlike Unity.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Returns nothing rather than a Coroutine. Coroutines here keep running after their object
        /// is destroyed or deactivated, while Unity stops them.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Resume(routine);
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get; set; }
    }

    /// <summary>
    /// What the Unity player does around the scripts, for the host program: scene builders by name,
    /// assets, held keys and clicks, contacts, and one call per frame.
    /// </summary>
    public static class Host
    {
        public static readonly Dictionary<string, System.Action> Scenes = new Dictionary<string, System.Action>();
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static bool Quit;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static string activeScene, pendingScene;
        static readonly List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();
        static float now;

        internal static IEnumerable<GameObject> Active() => scene.Where(g => g.activeSelf);

        /// <summary>Replaces the scene's objects with those the named builder makes.</summary>
        public static void Load(string sceneName)
        {
            scene.Clear();
            destroyed.Clear();
            waiting.Clear();
            pendingScene = null;
            activeScene = sceneName;
            Scenes[sceneName]();
        }

        /// <summary>Registers an asset for Resources, named as the path's last part; a GameObject leaves the scene.</summary>
        public static void Asset(string path, Object asset)
        {
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            scene.Remove(asset as GameObject);
            Resources.assets[path] = asset;
        }

        public static void Touch(GameObject a, GameObject b)
        {
            Send(a, new Collision2D(b));
            Send(b, new Collision2D(a));
        }

        public static void Click(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.click = true;
        }

        /// <summary>
        /// Only Start, Update and OnCollisionEnter2D are ever sent, never Awake or FixedUpdate.
        /// Bodies move once per frame after Update, rather than on Unity's fixed physics step.
        /// </summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            List<Component> fresh;
            while ((fresh = Scripts().Where(c => !c.started).ToList()).Count > 0)
            {
                foreach (Component component in fresh)
                {
                    component.started = true;
                    Send(component, "Start");
                }
            }
            foreach (Component component in Scripts().ToList())
            {
                Send(component, "Update");
            }
            foreach (var routine in waiting.Where(w => w.at <= now).ToList())
            {
                waiting.Remove(routine);
                Resume(routine.routine);
            }
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(deltaTime);
            }
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.Step(deltaTime);
            }
            scene.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            Input.click = false;
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((routine, now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }

        static IEnumerable<Component> Scripts() => Active().SelectMany(g => g.components);

        static void Send(GameObject target, Collision2D collision)
        {
            foreach (Component component in target.components.ToList())
            {
                Send(component, "OnCollisionEnter2D", collision);
            }
        }

        /// <summary>Calls a script's message; like the engine, an exception is logged and the frame goes on.</summary>
        static void Send(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.GetType().Name + " in " + component.GetType().Name + "." + message + ": " + e.Message);
            }
        }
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
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };

        /// <summary>The named scene replaces this one at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
    }
}
