// Stand-in for the Unity engine: the host's side of it. The start registers scene builders and
// steps frames at a fixed rate; this calls the behaviours as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> scene = new List<GameObject>();
        // Sounds played and addresses opened, for the start to show.
        public static readonly List<string> events = new List<string>();
        // The scrollbars drawn in the last frame.
        public static readonly List<Vector2> bars = new List<Vector2>();
        public static bool quit;
        static TextWriter log;

        internal static string nextLevel;
        internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public float wake;
            public bool done;
        }

        // Takes the object and its children out of the scene: not found, updated or collided.
        public static GameObject Prefab(GameObject prefab)
        {
            scene.Remove(prefab);
            foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
            return prefab;
        }

        public static void Load(string name)
        {
            foreach (GameObject g in scene.ToArray()) DestroyNow(g);
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            Application.loadedLevelName = name;
            scenes[name]();
        }

        public static void Frame()
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.enabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
            // Unlike Unity, physics here moves bodies and checks overlaps once per frame, after
            // Start and before Update, with no separate fixed step.
            Move();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && !b.destroyed) Call(b, "Update");
            foreach (Routine routine in routines.ToArray())
                if (!routine.done && !routine.owner.destroyed && Time.time >= routine.wake) Advance(routine);
            routines.RemoveAll(r => r.done || r.owner.destroyed);
            bars.Clear();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && !b.destroyed) Call(b, "OnGUI");
            Input.fire1Before = Input.fire1;
            List<KeyValuePair<Object, float>> due = doomed.FindAll(d => d.Value <= Time.time);
            doomed.RemoveAll(d => d.Value <= Time.time);
            foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
            if (nextLevel != null) { string level = nextLevel; nextLevel = null; Load(level); }
        }

        static List<MonoBehaviour> Behaviours() { return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

        // Rigidbodies move, then every pair of colliders that overlaps is told of it.
        static void Move()
        {
            foreach (GameObject g in scene)
            {
                Rigidbody body = g.GetComponent<Rigidbody>();
                if (body != null) g.transform.position += body.velocity * Time.deltaTime;
            }
            List<Collider> colliders = scene.SelectMany(g => g.components.OfType<Collider>()).ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], c = colliders[j];
                    // Unlike Unity, no rigidbody or trigger setting is needed: any two colliders
                    // on different objects that are closer than their radii sum get the message.
                    // No OnTriggerExit is sent when they part.
                    if (a.gameObject == c.gameObject || Vector3.Distance(a.transform.position, c.transform.position) >= a.radius + c.radius) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(a, c);
                    now.Add(pair);
                    string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                    foreach (MonoBehaviour b in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, message, c);
                    foreach (MonoBehaviour b in c.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, message, a);
                }
            touching = now;
        }

        internal static void Advance(Routine routine)
        {
            try
            {
                if (routine.steps == null || !routine.steps.MoveNext()) { routine.done = true; return; }
                WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
                // Only WaitForSeconds delays a routine. Any other yielded value resumes it on the
                // next frame, including a yielded coroutine, which Unity would wait on until it
                // ends.
                routine.wake = Time.time + (wait == null ? 0 : wait.seconds);
            }
            catch (Exception e)
            {
                routine.done = true;
                Log(e);
            }
        }

        // Calls a behaviour's own method by name, as Unity does; what it throws goes to the log.
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo method;
            string key = b.GetType().FullName + "." + name;
            if (!methods.TryGetValue(key, out method))
                methods[key] = method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method == null ? null : method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
                return null;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            obj.destroyed = true;
            Component single = obj as Component;
            if ((object)single != null) single.gameObject.components.Remove(single);
            GameObject g = obj as GameObject;
            if ((object)g == null) return;
            foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component part in g.components) part.destroyed = true;
            g.transform.parent = null;
            scene.Remove(g);
        }

        internal static void Log(object message)
        {
            if (log == null) log = new StreamWriter(Path.Combine(AppContext.BaseDirectory, "Player.log")) { AutoFlush = true };
            log.WriteLine(message);
        }
    }
}
