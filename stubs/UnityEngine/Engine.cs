// Stand-in for the Unity engine's player loop and scene loading: the host registers a loader
// that builds a scene by name, then drives frames with Step or Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int resumeFrame;
            public float resumeTime;
            public bool stopped;
        }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static string pendingScene;
        internal static bool loading;
        internal static int frame;

        /// <summary>Builds the scene of the given name; set by the host.</summary>
        public static Action<string> Loader;
        public static string SceneName { get; private set; } = "";

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        /// <summary>Keeps the object out of the scene as a prefab: no messages, not found.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            roots.Remove(go);
            return go;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return roots.ToList().SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            return SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.Live).ToList();
        }

        /// <summary>Calls a method by name, public or not, as the engine calls messages; false when there is none.</summary>
        internal static bool Call(Behaviour target, string method, params object[] args)
        {
            string key = target.GetType().FullName + "." + method;
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = target.GetType(); t != null && info == null; t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[key] = info;
            }
            if (info == null) return false;
            try
            {
                info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        public static void Load(string name)
        {
            foreach (GameObject root in roots.ToList()) root.DestroyNow();
            routines.Clear();
            destroys.Clear();
            contacts.Clear();
            SceneName = name;
            Debug.Log("[scene] " + name);
            loading = true;
            try { Loader(name); }
            finally { loading = false; }
            foreach (GameObject root in roots.ToList())
                if (root.activeInHierarchy) root.Wake();
        }

        internal static void LoadLater(string name) { pendingScene = name; }

        internal static void QueueDestroy(Object o, float delay)
        {
            destroys.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }

        internal static void StopRoutines(GameObject go)
        {
            routines.RemoveAll(r => r.owner.gameObject == go);
        }

        internal static void StopRoutine(Coroutine routine)
        {
            ((Routine)routine).stopped = true;
            routines.Remove((Routine)routine);
        }

        /// <summary>Runs a coroutine up to its next yield and schedules the step after it.</summary>
        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); return; }
            if (!more || r.stopped) return;
            r.resumeFrame = frame + 1;
            // Only WaitForSeconds delays by time here. Every other yielded value, including
            // another coroutine, waits exactly one frame, whereas Unity waits for a yielded
            // coroutine to finish and for end of frame or fixed update as requested.
            r.resumeTime = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            routines.Add(r);
        }

        /// <summary>One frame in the engine's order.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            frame++;
            // Time.deltaTime is fixed at the step given here, 1/60 s by default, whereas Unity
            // measures each frame.
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();

            foreach (MonoBehaviour b in LiveBehaviours())
                if (!b.started && b.Live) { b.started = true; Call(b, "Start"); }
            Triggers();
            foreach (MonoBehaviour b in LiveBehaviours())
                if (b.started && b.Live) Call(b, "Update");
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && !r.owner.destroyed && r.owner.gameObject.activeInHierarchy && frame >= r.resumeFrame && Time.time >= r.resumeTime) Resume(r);

            RenderTexture source = new RenderTexture(1920, 1080), destination = new RenderTexture(1920, 1080);
            // Here every live behaviour gets OnRenderImage each frame, with new 1920 by 1080
            // textures. Unity sends it only to scripts on a camera's object.
            foreach (MonoBehaviour b in LiveBehaviours()) Call(b, "OnRenderImage", source, destination);

            foreach (KeyValuePair<Object, float> due in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(due);
                Object.DestroyImmediate(due.Key);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0, frames = (int)Math.Round(seconds * 60f); i < frames; i++) Step();
        }

        /// <summary>Enter, stay and exit messages between overlapping boxes when one is a trigger.</summary>
        static void Triggers()
        {
            List<Collider2D> colliders = SceneObjects().SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.Live).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // A pair here needs only one trigger to exchange messages. Unity also requires
                    // a Rigidbody2D on one of the two objects.
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b)) now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach ((Collider2D a, Collider2D b) in now)
                Touch(a, b, contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach ((Collider2D a, Collider2D b) in contacts.Where(p => !now.Contains(p)))
                Touch(a, b, "OnTriggerExit2D");
            contacts = now;
        }

        static void Touch(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().Where(m => m.Live).ToList()) Call(m, message, b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().Where(m => m.Live).ToList()) Call(m, message, a);
        }
    }
}
