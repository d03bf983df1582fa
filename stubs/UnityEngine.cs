// Stand-in for the Unity engine, not the engine itself: plain GameObjects with a hierarchy and
// components, the lifecycle messages, Invoke, SendMessage, Resources and scene loads. Engine, a
// stand-in-only class, steps the frames, holds the host's settings and prints what a player would
// see or hear. Only the members that the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
#pragma warning disable 660, 661

namespace UnityEngine
{
    public static class Engine
    {
        public const float dt = 1 / 60f;
        public static Action<string> Out = Console.WriteLine;
        public static int width, height;
        public static RuntimePlatform platform;
        public static NetworkReachability reachability;
        public static SystemLanguage language;
        public static KeyCode? key;
        public static bool quit, loading;
        public static float time;
        // The scene builders; the order they are added in gives the scene's build index.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour b, string m, float t)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<Func<bool>> tweens = new List<Func<bool>>();
        static string pending;

        public static void Say(string s) { Out(s); }

        public static void Reset()
        {
            foreach (GameObject g in objects) g.dead = true;
            objects.Clear(); invokes.Clear(); tweens.Clear(); Scenes.Clear();
            width = 1080; height = 1920; platform = RuntimePlatform.Android;
            reachability = NetworkReachability.ReachableViaLocalAreaNetwork; language = SystemLanguage.English;
            key = null; quit = loading = false; time = 0; pending = null;
        }

        internal static void Load(string scene) { pending = scene; }

        // Builds a scene, then wakes its active objects, as Unity does once a scene is read.
        public static void Open(string scene)
        {
            int first = objects.Count;
            loading = true;
            Scenes[scene]();
            loading = false;
            Say("scene: " + scene);
            foreach (GameObject g in objects.Skip(first).Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) b.Wake();
        }

        public static void Frame()
        {
            if (pending != null)
            {
                string scene = pending;
                pending = null;
                foreach (GameObject g in objects.Where(g => !g.Root.kept).ToList()) { g.dead = true; objects.Remove(g); }
                Open(scene);
                foreach (MonoBehaviour b in Live()) b.Send("OnLevelWasLoaded", Scenes.Keys.ToList().IndexOf(scene));
            }
            foreach (MonoBehaviour b in Live().Where(b => !b.started)) { b.started = true; b.Send("Start"); }
            foreach (MonoBehaviour b in Live()) b.Send("Update");
            time += dt;
            foreach (var i in invokes.Where(i => i.t <= time).ToList())
            {
                invokes.Remove(i);
                if (i.b != null) i.b.Send(i.m);
            }
            foreach (Func<bool> t in tweens.ToList()) if (t()) tweens.Remove(t);
        }

        static List<MonoBehaviour> Live()
        {
            return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.on && b.enabled).ToList();
        }
    }

    public class Object
    {
        internal bool dead;
        public virtual string name { get; set; }
        internal virtual bool Dead => dead;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// The root of the object's hierarchy is marked as kept, while Unity keeps only root
        /// objects and warns for any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).Root.kept = true; }

        /// <summary>
        /// The copy is an empty object with only the clone's name and place, while Unity copies the
        /// original's components and children.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject g = new GameObject(original.name + "(Clone)");
            g.transform.position = position;
            g.transform.rotation = rotation;
            Engine.Say("show: " + g.name);
            return g;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only a whole name matches, while Unity also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && !Engine.loading && activeInHierarchy) b.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (Engine.loading) return;
            Engine.Say((value ? "show: " : "hide: ") + name);
            foreach (MonoBehaviour b in Tree().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                // Turning a behaviour off sends no OnDisable, unlike Unity; the behaviour only
                // stops getting frames.
                if (!value) b.on = false;
                else if (b.gameObject.activeInHierarchy) b.Wake();
            }
        }

        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) received |= b.Send(method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Engine.Say("error: SendMessage " + method + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Dead => gameObject.dead;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// Position and rotation are kept per object and do not follow the parent, unlike Unity,
        /// where moving a parent moves its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent
        {
            get => up;
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool on, awoken, started;

        internal void Wake()
        {
            if (on) return;
            on = true;
            if (!awoken) { awoken = true; Send("Awake"); }
            Send("OnEnable");
        }

        internal bool Send(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            // The argument is converted to the parameter's type, so text can reach a number
            // parameter, while Unity reports an error when the types differ.
            ParameterInfo[] p = m.GetParameters();
            // As in Unity, a script's exception is printed and the frame goes on.
            try { m.Invoke(this, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType) }); }
            catch (TargetInvocationException e) { Engine.Say("error: " + e.InnerException); }
            return true;
        }

        public void Invoke(string method, float time) { Engine.invokes.Add((this, method, Engine.time + time)); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => ReferenceEquals(i.b, this) && i.m == method); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    // Held as its Euler angles, which is all the game and the tweens use.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class AudioClip : Object { }
    public class Font : Object { }
    public class TextAsset : Object { public string text; }
    public class Material : Object { public Color color; }
    public class ShaderVariantCollection : Object { public void WarmUp() { } }
    public class Renderer : Component { public Material material = new Material(); }
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active object that has a Camera is taken, while Unity takes the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Animator : Behaviour
    {
        public string trigger;
        /// <summary>
        /// Only the last trigger's name is kept, and no state machine runs.
        /// </summary>
        public void SetTrigger(string name) { trigger = name; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; Engine.Say("particles: " + name); }
        public void Stop() { isPlaying = false; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;
        public void Play() { isPlaying = true; Engine.Say("music: " + clip.name); }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Only the clip's name is printed, while Unity makes a temporary object that plays the
        /// clip at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Say("sound: " + clip.name); }
    }

    public static class Resources
    {
        // Any file of that path under the output's Resources folder, whatever its extension.
        public static T Load<T>(string path) where T : Object, new()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            T o = new T { name = Path.GetFileName(path) };
            if (o is TextAsset t) t.text = File.ReadAllText(file);
            // A loaded GameObject is an empty object taken off the scene list, while Unity gives
            // the prefab with its contents.
            if (o is GameObject g) Engine.objects.Remove(g);
            return o;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Say("log: " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform => Engine.platform;
        public static NetworkReachability internetReachability => Engine.reachability;
        public static SystemLanguage systemLanguage => Engine.language;
        public static void Quit() { Engine.quit = true; Engine.Say("quit"); }
    }

    public static class Screen
    {
        public static int width => Engine.width;
        public static int height => Engine.height;
        /// <summary>
        /// The new size applies at once, while Unity applies it when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) 
        {
            Engine.width = width;
            Engine.height = height;
            Engine.Say("resolution: " + width + "x" + height);
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This gives the host machine's name rather than a per-device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // A sign-in service's screens: the stand-in only says that they opened.
    public static class Social
    {
        public static void ShowLeaderboardUI() { Engine.Say("leaderboard shown"); }
        public static void ShowAchievementsUI() { Engine.Say("achievements shown"); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum RuntimePlatform { Android, WindowsEditor }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }
    public enum KeyCode { Escape, F, G }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { }

    public class Text : Behaviour
    {
        string shown;
        public string text
        {
            get => shown;
            set { shown = value; Engine.Say("label " + name + ": " + value); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { Engine.Load(name); }
        public static void LoadSceneAsync(string name) { Engine.Load(name); }
    }
}
