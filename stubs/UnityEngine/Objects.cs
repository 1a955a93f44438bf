// Stand-in for Unity (UnityEngine): not the engine, only the objects, components and lifecycle
// that the game's scripts call, plus Engine, the small host that runs frames and loads scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary> A GameObject, or a component's GameObject, goes after t seconds of game time (0: at the end of the frame). </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(Owner(obj), t);

        public static void DontDestroyOnLoad(Object obj) => Engine.Kept.Add(Owner(obj));

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.Objects.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

        static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.Objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        /// <summary> Live, active objects only. </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary> Awake, Start, Update and OnDestroy are found by name and called by Engine, as Unity does. </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Pending.Add((Engine.Now + time, this, methodName));

        public void CancelInvoke(string methodName) => Engine.Pending.RemoveAll(p => p.target == this && p.method == methodName);
    }

    /// <summary> The host's side: runs frames, loads scenes and starts a new run of the app. </summary>
    public static class Engine
    {
        /// <summary> Every live GameObject, in the order it was made. </summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> Kept = new HashSet<GameObject>();
        internal static readonly List<(float due, MonoBehaviour target, string method)> Pending = new List<(float, MonoBehaviour, string)>();
        static readonly List<(float due, GameObject obj)> destroys = new List<(float, GameObject)>();
        public static float Now { get; private set; }

        /// <summary> Destroys every object that DontDestroyOnLoad did not keep, builds the new scene, then wakes it. </summary>
        public static void LoadScene(Action build)
        {
            foreach (var obj in Objects.Where(g => !Kept.Contains(g)).ToList())
                Remove(obj);
            build();
            Wake();
            DestroyDue();
        }

        /// <summary> One frame of the given seconds: pending Awake and Start, Update, due Invokes, due Destroys. </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Now += Time.deltaTime;
            Wake();
            foreach (var b in Running().Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Running().ToList())
                if (b.enabled && b.gameObject.activeSelf)
                    Call(b, "Update");
            foreach (var p in Pending.Where(p => p.due <= Now).OrderBy(p => p.due).ToList())
                if (Pending.Remove(p))
                    Call(p.target, p.method);
            DestroyDue();
        }

        /// <summary> A new run of the app: no object, call, saved value or paused time of an earlier run is left. </summary>
        public static void Reset()
        {
            Objects.Clear();
            Kept.Clear();
            Pending.Clear();
            destroys.Clear();
            Now = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Social.Active = null;
        }

        internal static void Destroy(GameObject obj, float t) => destroys.Add((Now + t, obj));

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>());

        static IEnumerable<MonoBehaviour> Running() => Behaviours().Where(b => b.enabled);

        static void Wake()
        {
            foreach (var b in Behaviours().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        static void DestroyDue()
        {
            foreach (var d in destroys.Where(d => d.due <= Now).ToList())
                Remove(d.obj);
        }

        static void Remove(GameObject obj)
        {
            destroys.RemoveAll(d => d.obj == obj);
            if (!Objects.Remove(obj))
                return;
            Kept.Remove(obj);
            Pending.RemoveAll(p => p.target.gameObject == obj);
            foreach (var b in obj.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                Call(b, "OnDestroy");
        }

        static void Call(MonoBehaviour target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }
    }
}
