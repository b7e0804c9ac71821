// Stand-in for the Unity engine (namespace UnityEngine), not the engine itself: no physics, no
// rendering. It holds the members that src/ calls and runs the scripts the way the engine would:
// Awake, Start and Update, coroutines and invokes on scaled time, trigger messages, scene loads
// (Engine, driven by host/). PlayerPrefs live in memory for the run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroy casts to GameObject and drops it from the scene at once in this stub, so a
        /// component passed in throws. Unity destroys a component on its own, and only after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        /// <summary>
        /// A new GameObject starts inactive in this stub, unlike Unity, where it starts active.
        /// </summary>
        internal bool active;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Awake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
    }

    /// <summary>
    /// Vector3 has no coordinates in this stub, unlike Unity's x, y and z.
    /// </summary>
    public struct Vector3 { }
    public struct Quaternion { public float x, y, z, w; }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Engine.now + time, every = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(r => r.owner == this && r.method == methodName);
        }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class MeshRenderer : Component { public bool enabled = true; }
    public class Rigidbody : Component { public bool isKinematic; }

    public class Animator : Behaviour
    {
        /// <summary>
        /// SetTrigger only prints the object and trigger name in this stub; Unity sets the trigger
        /// parameter on the animator.
        /// </summary>
        public void SetTrigger(string name)
        {
            Console.WriteLine("anim: " + gameObject.name + " " + name);
        }
    }

    /// <summary>Nothing is drawn here, so playing and stopping the particles change nothing.</summary>
    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only as long as the process in this stub, unlike Unity, which keeps
        /// PlayerPrefs on disk between sessions.
        /// </summary>
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>(StringComparer.Ordinal);

        public static int GetInt(string key)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        internal static bool quit;

        public static void OpenURL(string url)
        {
            Console.WriteLine("url: " + url);
        }

        /// <summary>
        /// Quit prints and raises a flag that the host checks, and the process goes on; a Unity
        /// player closes.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            quit = true;
        }
    }

    /// <summary>
    /// The engine's loop: the current scene's objects, the running coroutines and invokes, and one
    /// frame at a time. The host registers the scene builder and calls Frame.
    /// </summary>
    internal static class Engine
    {
        internal class Routine { internal MonoBehaviour owner; internal IEnumerator body; internal double at; }
        internal class Repeat { internal MonoBehaviour owner; internal string method; internal double next, every; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        internal static double now;
        internal static Action<string> build;
        static bool live;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(object target, string method, params object[] args)
        {
            MethodInfo m;
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(target, args);
        }

        static IEnumerable<MonoBehaviour> Active()
        {
            foreach (GameObject o in objects.ToArray())
                foreach (Component c in o.components.ToArray())
                    if (o.active && c is MonoBehaviour b && b.enabled) yield return b;
        }

        /// <summary>Runs Awake on the behaviours of an object that is active for the first time.</summary>
        internal static void Awake(GameObject o)
        {
            if (!live) return;
            foreach (Component c in o.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
        }

        internal static void Destroy(GameObject o)
        {
            objects.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == o);
            invokes.RemoveAll(r => r.owner.gameObject == o);
        }

        /// <summary>Runs a coroutine up to its next yield; a finished one is dropped.</summary>
        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext()) return;
            var wait = r.body.Current as WaitForSeconds;
            r.at = now + (wait == null ? 0 : wait.seconds);
            routines.Add(r);
        }

        /// <summary>A collider tagged other.tag meets o: only an active object with an enabled collider hears it.</summary>
        internal static void Trigger(GameObject o, string message, Collider other)
        {
            var own = o.GetComponent<Collider>();
            if (!o.active || own == null || !own.enabled) return;
            foreach (Component c in o.components.ToArray())
                if (c is MonoBehaviour) Call(c, message, other);
        }

        static void StartAll()
        {
            foreach (MonoBehaviour b in Active())
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        /// <summary>One frame of dt seconds: Start, Update, invokes and coroutines on scaled time, then a pending scene load.</summary>
        internal static void Frame(double dt)
        {
            StartAll();
            foreach (MonoBehaviour b in Active())
                if (b.started) Call(b, "Update");
            now += dt * Time.timeScale;
            foreach (Repeat r in invokes.ToArray())
                while (invokes.Contains(r) && r.next <= now)
                {
                    r.next += r.every;
                    Call(r.owner, r.method);
                }
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && r.at <= now) Step(r);
            if (SceneManager.pending >= 0) Load();
            StartAll();
        }

        static void Load()
        {
            SceneManager.active = SceneManager.pending;
            SceneManager.pending = -1;
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            live = false;
            build(SceneManager.buildOrder[SceneManager.active]);
            live = true;
            foreach (GameObject o in objects.ToArray())
                if (o.active) Awake(o);
        }
    }
}
