// Stand-in for the Unity engine (UnityEngine), which is not on these machines: it runs the game's
// scripts as the engine would, with no renderer, input or physics step. Engine is the player loop
// that the start (start/Program.cs) drives: scene loads, frames, coroutines and tweens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement { }

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public enum Space { World, Self }
    public enum SystemLanguage { Chinese, English, Japanese, Korean, ChineseSimplified, ChineseTraditional }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    /// <summary>
    /// Setting this changes nothing here, unlike Unity, where it controls whether the screen dims.
    /// </summary>
    public static class Screen { public static int sleepTimeout; }
    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }
    public static class Mathf { public static float Abs(float f) { return Math.Abs(f); } }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static readonly Vector3 zero = new Vector3(0, 0, 0), right = new Vector3(1, 0, 0);
        public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }
    public struct Quaternion { public static readonly Quaternion identity; }
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, smoothDeltaTime, time;
    }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName;
        /// <summary>
        /// Read here from the LANG environment variable, with anything but ko, ja or zh giving
        /// English; Unity reads the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("ko") ? SystemLanguage.Korean : lang.StartsWith("ja") ? SystemLanguage.Japanese
                    : lang.StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
            }
        }
        public static void LoadLevel(int index) { Engine.pending.Enqueue(index); }
        public static void LoadLevel(string name) { LoadLevel(Engine.Scenes.FindIndex(s => s.Key == name)); }
        public static void Quit() { Engine.Quit = true; }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : (object)a == (object)b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here; a component passed in makes the cast throw,
            // unlike Unity, which copies the component's whole object.
            GameObject copy = ((GameObject)(Object)original).Clone(null);
            copy.name = original.name + "(Clone)";
            return (T)(Object)copy;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            ((GameObject)(Object)copy).transform.position = position;
            return copy;
        }
        /// <summary>
        /// Destruction happens at once here, unlike Unity, which delays it until after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Component component = obj as Component;
            if (component != null)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            GameObject go = (GameObject)obj;
            foreach (GameObject g in go.Tree().ToList())
            {
                g.destroyed = true;
                Engine.objects.Remove(g);
                foreach (Component c in g.components) c.destroyed = true;
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }
        /// <summary>
        /// The target must be a GameObject here, while Unity also takes a component and keeps its
        /// object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value)
        {
            active = value;
            // Deactivating an object stops the coroutines of its behaviours and of its children's.
            if (!value) foreach (MonoBehaviour b in Tree().SelectMany(g => g.components).OfType<MonoBehaviour>()) b.routines.Clear();
        }
        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
        /// <summary>
        /// Awake runs here even on an inactive object and no OnEnable follows, unlike Unity, which
        /// holds Awake back until the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Call(component, "Awake", null);
            return component;
        }
        /// <summary>
        /// The name is matched whole here, while Unity also takes a path such as a/b.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
        public void SendMessage(string methodName, object value = null) { Engine.Send(this, methodName, value); }
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            // The copies are shallow and get no Awake, unlike Unity, which calls Awake on
            // instantiated scripts and points references inside the copied hierarchy at the new
            // objects.
            foreach (Component c in components.Skip(1)) copy.components.Add(c.Copy(copy));
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        internal Component Copy(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            MonoBehaviour behaviour = copy as MonoBehaviour;
            if (behaviour != null) { behaviour.started = false; behaviour.routines = new List<Routine>(); }
            return copy;
        }
        public override string ToString() { return GetType().Name; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
        public Vector3 position
        {
            // A parent only offsets its children here, with no parent scale or rotation applied as
            // in Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        // Keeps the world position, as the engine does.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
        }
        public Transform GetChild(int index) { return children[index]; }
        public void Translate(Vector3 translation, Space relativeTo) { position = position + translation; }
    }

    public class Behaviour : Component { public bool enabled = true; }

    internal class Routine { public IEnumerator body; public double wakeAt; public int frame; }
    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Routine> routines = new List<Routine>();
        // Runs the routine up to its first yield at once, as the engine does.
        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { body = routine };
            routines.Add(r);
            Engine.Resume(this, r);
        }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine(name + " plays " + (clip ? clip.name : "nothing")); }
    }
    public class Collider : Behaviour { }
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public override string ToString() { return "BoxCollider " + (enabled ? "on" : "off"); }
    }

    public static class Physics
    {
        // Tests the enabled box colliders of active objects along the ray; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
            {
                Vector3 c = box.transform.position;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int a = 0; a < 3; a++)
                {
                    // The box size is used as it stands, with no center offset and no scaling by
                    // the transform, unlike Unity's BoxCollider.
                    float low = c[a] - box.size[a] / 2, high = c[a] + box.size[a] / 2;
                    inside &= origin[a] >= low && origin[a] <= high;
                    if (Math.Abs(direction[a]) < 1e-6f)
                    {
                        if (origin[a] < low || origin[a] > high) far = -1;
                        continue;
                    }
                    float t1 = (low - origin[a]) / direction[a], t2 = (high - origin[a]) / direction[a];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far) return true;
            }
            return false;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        // Loads Resources/<path>.* from beside the program once, as the engine does, and hands the same asset on
        // after that; a TextAsset gets the file's text.
        public static T Load<T>(string path) where T : Object, new()
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset)) return asset as T;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            T found = file == null ? null : new T { name = Path.GetFileName(path) };
            TextAsset text = found as TextAsset;
            if (text != null) text.text = File.ReadAllText(file);
            loaded[path] = found;
            return found;
        }
    }

    /// <summary>The player loop: scene loads, frames, coroutines and tweens. The start registers the scenes.</summary>
    public static class Engine
    {
        public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
        public static bool Quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        // Loads asked for during a frame happen at the start of the next one, in order.
        internal static readonly Queue<int> pending = new Queue<int>();
        static readonly List<Func<float, bool>> tweens = new List<Func<float, bool>>();
        static double now;
        static int frame;

        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (!g.destroyed) Object.Destroy(g);
            tweens.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            now = 0;
            Application.loadedLevelName = null;
            Quit = false;
            pending.Clear();
        }

        /// <summary>Any object of the loaded scenes by name, active or not.</summary>
        public static GameObject Find(string name) { return objects.FirstOrDefault(g => g.name == name); }

        /// <summary>Destroys what DontDestroyOnLoad does not keep, builds the scene and calls OnLevelWasLoaded.</summary>
        public static void Load(int level)
        {
            if (level < 0 || level >= Scenes.Count) { Console.WriteLine("Scene " + level + " couldn't be loaded"); return; }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) Object.Destroy(g);
            bool first = Application.loadedLevelName == null;
            Application.loadedLevel = level;
            Application.loadedLevelName = Scenes[level].Key;
            Console.WriteLine("Loaded scene " + level + " " + Scenes[level].Key);
            Scenes[level].Value();
            if (!first) foreach (MonoBehaviour b in Behaviours()) if (!b.destroyed) Call(b, "OnLevelWasLoaded", level);
        }

        public static void Frame(float seconds)
        {
            while (pending.Count > 0) Load(pending.Dequeue());
            // smoothDeltaTime is simply deltaTime here, with none of Unity's smoothing.
            Time.deltaTime = Time.smoothDeltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            frame++;
            // Behaviours made during a Start are started in the same frame.
            for (bool again = true; again; )
            {
                again = false;
                foreach (MonoBehaviour b in Behaviours()) if (!b.started && b.enabled && Live(b)) { b.started = again = true; Call(b, "Start", null); }
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled && Live(b)) Call(b, "Update", null);
            foreach (MonoBehaviour b in Behaviours())
                foreach (Routine r in b.routines.ToArray())
                    if (Live(b) && b.routines.Contains(r) && r.frame < frame && now >= r.wakeAt) Resume(b, r);
            tweens.RemoveAll(tween => !tween(Time.deltaTime));
        }

        static void Log(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + e.StackTrace.Split('\n')[0]); }
        static bool Live(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }
        static MonoBehaviour[] Behaviours() { return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }

        internal static void Resume(MonoBehaviour owner, Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Log(e); more = false; }
            if (!more) { owner.routines.Remove(r); return; }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.frame = frame;
            r.wakeAt = now + (wait != null ? wait.seconds - 1e-4 : 0);
        }

        /// <summary>Runs apply(k) on every frame after the delay, k going from 0 to 1 over the duration (scaled time).</summary>
        internal static void Tween(float delay, float duration, Action<float> apply)
        {
            float elapsed = -delay;
            if (delay <= 0 && duration <= 0) { apply(1); return; }
            tweens.Add(dt =>
            {
                elapsed += dt;
                if (elapsed < 0) return true;
                float k = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
                apply(k);
                return k < 1;
            });
        }

        /// <summary>Calls the method on every behaviour of an active object, starting a coroutine method; returns the values the calls return.</summary>
        public static List<object> Send(GameObject target, string method, object value)
        {
            List<object> results = new List<object>();
            if (!target.activeInHierarchy) return results;
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
            {
                object result = Call(b, method, value);
                IEnumerator routine = result as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
                else if (result != null) results.Add(result);
            }
            return results;
        }

        // Calls a method by name, with at most one value, as the engine's messages do; returns what it returns.
        internal static object Call(object target, string method, object value)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            // A missing method is skipped silently here, while Unity's SendMessage by default logs
            // an error when nothing receives it.
            if (m == null) return null;
            ParameterInfo[] p = m.GetParameters();
            object[] args = new object[p.Length];
            if (p.Length == 1)
                args[0] = value == null ? (p[0].HasDefaultValue ? p[0].DefaultValue : null)
                    : p[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture);
            // As in the engine, an exception in a script is logged and the frame goes on.
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Log(e.InnerException); return null; }
        }
    }
}
