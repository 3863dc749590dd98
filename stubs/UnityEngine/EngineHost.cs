// Stand-in for the Unity engine's player loop: the host side that the player program and the tests use to load
// a scene, run frames at a fixed step and press the pointer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameStep = 1f / 30f;
        const double Epsilon = 1e-6;

        /// <summary>Builds the named scene's objects in code.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Where scene loads, sounds, ads and quit are told.</summary>
        public static Action<string> Output = text => { };
        public static RuntimePlatform Platform;
        public static bool HasQuit;

        internal static double time;
        internal static string pendingScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        internal sealed class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
        }

        /// <summary>Starts afresh: saved values from prefsFile (null keeps them in memory only), then the scene.</summary>
        public static void Begin(string scene, string prefsFile, RuntimePlatform platform, int seed)
        {
            PlayerPrefs.Load(prefsFile);
            Platform = platform;
            HasQuit = false;
            time = 0;
            Random.generator = new System.Random(seed);
            Input.held = Input.pressed = Input.released = false;
            LoadScene(scene);
        }

        static void LoadScene(string name)
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            touching.Clear();
            pendingScene = null;
            Output("scene: " + name);
            SceneBuilder(name);
        }

        /// <summary>Every object active in the hierarchy, in the order made.</summary>
        public static List<GameObject> ActiveObjects() { return objects.Where(o => o.activeInHierarchy).ToList(); }

        internal static List<BoxCollider2D> ActiveColliders()
        {
            return ActiveObjects().SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();
        }

        internal static List<MonoBehaviour> ActiveBehaviours()
        {
            return ActiveObjects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>One frame: Awake and Start where due, Update, invokes, coroutines, triggers, then a scene load with its Awake and Start.</summary>
        public static void Step()
        {
            time += FrameStep;
            AwakeAndStart();
            foreach (MonoBehaviour b in ActiveBehaviours())
                if (b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (Invoke i in invokes.ToList())
            {
                if (time + Epsilon < i.next) continue;
                i.next += i.rate;
                if (i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && time + Epsilon >= c.resumeAt) Advance(c);
            coroutines.RemoveAll(c => c.done);
            SendTriggers();
            Input.pressed = Input.released = false;
            if (pendingScene != null) { LoadScene(pendingScene); AwakeAndStart(); }
        }

        /// <summary>Awake, then Start, of every active behaviour that has not had them, until none is due.</summary>
        static void AwakeAndStart()
        {
            for (bool due = true; due; )
            {
                due = false;
                foreach (MonoBehaviour b in ActiveBehaviours())
                    if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = due = true; Call(b, "Awake"); }
                foreach (MonoBehaviour b in ActiveBehaviours())
                    if (b.awoken && !b.started && b.gameObject.activeInHierarchy) { b.started = due = true; Call(b, "Start"); }
            }
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameStep); n > 0 && !HasQuit; n--) Step();
        }

        public static void Press(float x, float y)
        {
            Input.pointer = new Vector3(x, y, 0);
            Input.held = Input.pressed = true;
        }

        public static void Release()
        {
            Input.held = false;
            Input.released = true;
        }

        /// <summary>Pressed for one frame, released on the next.</summary>
        public static void Click(float x, float y)
        {
            Press(x, y);
            Step();
            Release();
            Step();
        }

        /// <summary>Screen pixels of an object: GUI textures sit in viewport fractions, the rest in the main camera's world.</summary>
        public static Vector2 ScreenPoint(GameObject o)
        {
            Vector3 p = o.transform.position;
            if (o.GetComponent<GUITexture>() != null) return new Vector2(p.x * Screen.width, p.y * Screen.height);
            Camera cam = Camera.main;
            Vector3 c = cam.transform.position;
            float scale = Screen.height / (2 * cam.orthographicSize);
            return new Vector2((p.x - c.x) * scale + Screen.width / 2f, (p.y - c.y) * scale + Screen.height / 2f);
        }

        /// <summary>Runs the routine at once up to its first yield; a routine on an inactive object does not start.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObject.activeInHierarchy) return c;
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext()) { c.done = true; return; }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = time + (wait == null ? FrameStep : wait.seconds);
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine c in coroutines) if (!c.owner.gameObject.activeInHierarchy) c.done = true;
        }

        /// <summary>OnTriggerEnter2D goes to both objects when a collider starts to overlap a trigger of another object.</summary>
        static void SendTriggers()
        {
            List<BoxCollider2D> colliders = ActiveColliders();
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    Tuple<Collider2D, Collider2D> pair = Tuple.Create<Collider2D, Collider2D>(a, b);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", b);
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        /// <summary>Calls a behaviour's method by name, private or public, when it defines one.</summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            Tuple<Type, string> key = Tuple.Create(b.GetType(), name);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
