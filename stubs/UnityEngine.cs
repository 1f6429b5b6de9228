// Stand-in for the Unity engine: not the engine, only a plain scene of objects, components and
// transforms that lets the game's scripts run in a console host. EngineLoop.Step plays one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here: any other Object fails the cast, whereas Unity
            // also clones a component together with its object.
            return ((GameObject)original).Clone(null);
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                EngineLoop.pendingDestroys.Add(obj);
            }
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf = true;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            if (inScene)
            {
                scene.Add(this);
            }
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>The first active object in the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            // The whole name is compared, so a name containing slashes never matches a path, as it
            // would in Unity.
            return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls them as a component is
            // added to an active object; Start waits for the next EngineLoop.Step.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children and their components are included, unlike Unity's
            // GetComponentsInChildren, which skips them unless asked not to.
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity would also call OnEnable or OnDisable on the object's
            // behaviours.
            activeSelf = value;
        }

        internal GameObject Clone(Transform parent)
        {
            // The copy keeps the original's name, where Unity appends "(Clone)" to it, and it
            // joins the scene even when the original, like a loaded prefab, does not.
            GameObject copy = new GameObject(name, true);
            copy.activeSelf = activeSelf;
            copy.components.Clear();
            foreach (Component component in components)
            {
                copy.components.Add(component.CloneFor(copy));
            }
            copy.transform.parent = parent;
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            // A shallow copy: reference fields, such as a list, stay shared with the original,
            // whereas Unity copies serialized fields and points references inside the cloned
            // hierarchy at the copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the named method of this behaviour after the delay, in seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, delegate() {
                if (!destroyed && !gameObject.destroyed)
                {
                    GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes).Invoke(this, null);
                }
            }));
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        /// <summary>Setting the parent keeps the local position, scale and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's parent setter keeps the world position instead, changing the local values to
            // match.
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Transform Find(string name)
        {
            // Matches a direct child's name only; Unity's Find also follows a path such as "a/b".
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            p = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parent == null ? p : parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent != null)
            {
                p = parent.InverseTransformPoint(p);
            }
            p = Quaternion.Euler(0, 0, -localRotation.eulerAngles.z) * (p - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal override Component CloneFor(GameObject owner)
        {
            Transform copy = (Transform)base.CloneFor(owner);
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    /// <summary>Holds Euler angles; rotates points about z only, as a flat UI needs.</summary>
    [Serializable]
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }

        public static Vector3 operator *(Quaternion q, Vector3 p)
        {
            double r = q.eulerAngles.z * Math.PI / 180;
            return new Vector3((float)(p.x * Math.Cos(r) - p.y * Math.Sin(r)), (float)(p.x * Math.Sin(r) + p.y * Math.Cos(r)), p.z);
        }
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
        public static float Log10(float f) { return (float)Math.Log10(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>A float from min up to, not including, max.</summary>
        public static float Range(float min, float max)
        {
            // Never returns max, unlike Unity's float Range, which can return max itself.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Loads from the Resources folder beside the build: PATH.prefab as a GameObject, PATH.txt as a TextAsset.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (!loaded.TryGetValue(path, out asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                if (File.Exists(file + ".prefab"))
                {
                    asset = LoadPrefab(Path.GetFileName(path), File.ReadAllLines(file + ".prefab"));
                }
                else if (File.Exists(file + ".txt"))
                {
                    asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
                }
                loaded[path] = asset;
            }
            return asset;
        }

        /// <summary>Each line is "Child/Path: ComponentType ..."; "." is the root itself; "#" starts a comment.</summary>
        private static GameObject LoadPrefab(string name, string[] lines)
        {
            GameObject root = new GameObject(name, false);
            foreach (string line in lines.Where(l => l.Contains(':') && !l.StartsWith("#")))
            {
                string[] parts = line.Split(':');
                GameObject g = root;
                foreach (string childName in parts[0].Trim().Split('/').Where(n => n != "."))
                {
                    Transform child = g.transform.Find(childName);
                    if (child == null)
                    {
                        child = new GameObject(childName, false).transform;
                        child.parent = g.transform;
                    }
                    g = child.gameObject;
                }
                foreach (string typeName in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
                    Component component = (Component)Activator.CreateInstance(type);
                    component.gameObject = g;
                    g.components.Add(component);
                }
            }
            return root;
        }
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            // Succeeds at once and calls back before returning, whereas Unity's authentication
            // runs asynchronously and can fail.
            authenticated = true;
            callback(true);
        }
    }

    /// <summary>A local leaderboard: keeps what it is sent and answers true, or false while refusing, as a server that is down would.</summary>
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        public static bool refusing;
        public static readonly List<string> reports = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Report(board + " score " + score, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Report(achievementID + " progress " + progress, callback);
        }

        private static void Report(string report, Action<bool> callback)
        {
            if (!refusing)
            {
                reports.Add(report);
            }
            callback(!refusing);
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing: records the name of each clip played.</summary>
    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            played.Add(clip.name);
        }
    }

    /// <summary>Not part of Unity: the host's frame loop, for the example and the tests.</summary>
    public static class EngineLoop
    {
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();

        /// <summary>Objects in the scene now, roots first.</summary>
        public static GameObject[] Roots()
        {
            return GameObject.scene.Where(g => g.transform.parent == null).ToArray();
        }

        /// <summary>One frame: Start once for new behaviours, Update for active ones, due Invokes, then destroys.</summary>
        public static void Step(float deltaTime = 1 / 30f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] live = Live();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (KeyValuePair<float, Action> due in invokes.Where(i => i.Key <= Time.time).ToList())
            {
                invokes.Remove(due);
                due.Value();
            }
            foreach (Object obj in pendingDestroys.ToList())
            {
                Remove(obj);
            }
            pendingDestroys.Clear();
        }

        /// <summary>Steps frames for the given number of seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += 1 / 30f)
            {
                Step();
            }
        }

        /// <summary>Empties the scene and the pending calls, and sets the clock back to zero.</summary>
        public static void Clear()
        {
            foreach (GameObject g in Roots())
            {
                Remove(g);
            }
            invokes.Clear();
            pendingDestroys.Clear();
            Time.time = 0;
        }

        private static MonoBehaviour[] Live()
        {
            return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info != null)
            {
                info.Invoke(behaviour, null);
            }
        }

        private static void Remove(Object obj)
        {
            obj.destroyed = true;
            Component component = obj as Component;
            if (component != null)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject g = (GameObject)obj;
            g.transform.parent = null;
            GameObject.scene.Remove(g);
            foreach (Transform child in g.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
        }
    }
}
