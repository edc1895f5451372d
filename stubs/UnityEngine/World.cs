// Stand-in for the Unity engine's player loop: one static world run in fixed frames of 0.02 s of simulated
// time. Each frame: Start, 2D physics overlap messages, Update, due Invokes and coroutines, LateUpdate, Destroy.
// Host is the host's part: it runs frames, clears the world, sets pointer and keys, reads what the game asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        public static string SceneAsked { get { return World.sceneAsked; } }
        public static string UrlOpened { get { return World.urlOpened; } }
        public static string Scene { set { World.scene = value; } }

        // Runs every frame due up to and including seconds from now.
        public static void Run(float seconds)
        {
            World.clock += seconds;
            while (World.now <= World.clock + 1e-6) World.Step();
        }

        public static void Pointer(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }

        public static void Key(KeyCode key, bool held)
        {
            if (held && Input.held.Add(key)) Input.downFrame[key] = World.frame;
            if (!held) Input.held.Remove(key);
        }

        public static void Reset()
        {
            World.objects.Clear(); World.roots.Clear(); World.timers.Clear(); World.contacts.Clear(); World.destroyQueue.Clear();
            World.frame = 0; World.clock = 0; World.sceneAsked = World.urlOpened = World.scene = null;
            PlayerPrefs.DeleteAll(); Input.held.Clear(); Input.downFrame.Clear(); Input.mousePosition = Vector3.zero;
            AdNetwork.shown.Clear(); AdNetwork.nextVideoResult = AdNetwork.Result.Finished;
            FlurryAnalytics.events.Clear(); FlurryAnalytics.sessionEnded = false;
        }
    }

    static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static int frame;
        internal static double clock;
        internal static string sceneAsked, urlOpened, scene;
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal sealed class Timer
        {
            public MonoBehaviour owner;
            public double due;
            public IEnumerator routine;
            public string method;
            public float repeat;
        }

        internal static double now { get { return frame * (double)Time.deltaTime; } }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(o => o.components.ToList()).OfType<MonoBehaviour>();
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void Step()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && Live(b)).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            // Contacts are checked once per rendered frame, and FixedUpdate is never called. Unity
            // runs physics and FixedUpdate in a separate fixed-timestep loop.
            Physics();
            foreach (MonoBehaviour b in Behaviours().ToList()) if (b.started && Live(b)) Call(b, "Update");
            foreach (Timer t in timers.ToList())
            {
                // Here only destruction of the owner ends a timer or coroutine. Unity also stops a
                // behaviour's coroutines when its GameObject is deactivated, and this loop does
                // not.
                if (t.owner.destroyed) timers.Remove(t);
                else if (t.due <= now + 1e-6 && timers.Contains(t)) Fire(t);
            }
            foreach (MonoBehaviour b in Behaviours().ToList()) if (b.started && Live(b)) Call(b, "LateUpdate");
            DestroyMarked();
            frame++;
        }

        static void Fire(Timer t)
        {
            if (t.routine != null) { Advance(t); return; }
            if (t.repeat < 0) timers.Remove(t); else t.due += t.repeat;
            Call(t.owner, t.method);
        }

        static void Advance(Timer t)
        {
            bool more;
            try { more = t.routine.MoveNext(); }
            catch { timers.Remove(t); throw; }
            if (!more) { timers.Remove(t); return; }
            WaitForSeconds wait = t.routine.Current as WaitForSeconds;
            // Anything other than WaitForSeconds resumes the next frame. That includes a yielded
            // Coroutine or IEnumerator, which Unity would wait on until it finishes.
            t.due = now + (wait != null ? wait.seconds : Time.deltaTime);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Timer t = new Timer { owner = owner, routine = routine };
            timers.Add(t);
            Advance(t);
            return new Coroutine();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, bool hasValue, object value)
        {
            MethodInfo m = Find(owner.GetType(), name).FirstOrDefault();
            if (m == null || m.ReturnType != typeof(IEnumerator))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            object[] args = hasValue && m.GetParameters().Length == 1 ? new[] { value } : new object[0];
            return StartCoroutine(owner, (IEnumerator)Invoke(m, owner, args));
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = name, due = now + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            timers.RemoveAll(t => t.owner == owner && t.method != null && (name == null || t.method == name));
        }

        static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (!methods.TryGetValue((type, name), out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null; t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
                methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        // Calls a message method by name (any access); with one argument, the overload that takes one.
        internal static bool Call(Component target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == args.Length);
            if (m == null && args.Length == 1) m = Find(target.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return false;
            Invoke(m, target, m.GetParameters().Length == args.Length ? args : new object[0]);
            return true;
        }

        static void Physics()
        {
            List<BoxCollider2D> colliders = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)) continue;
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    // Each box is treated as centred on its object's position, axis-aligned and
                    // unscaled. Unity also applies the transform's scale and rotation to a
                    // BoxCollider2D.
                    if (Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2)
                        touching.Add((a, b));
                }
            foreach ((BoxCollider2D, BoxCollider2D) pair in contacts.Except(touching).ToList())
            {
                contacts.Remove(pair);
                Contact(pair, "Exit");
            }
            foreach ((BoxCollider2D, BoxCollider2D) pair in touching) Contact(pair, contacts.Add(pair) ? "Enter" : "Stay");
        }

        static void Contact((BoxCollider2D a, BoxCollider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            string name = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            // Collision messages here get an empty Collision2D. Unity fills it with the other
            // collider, its object and the contact points.
            Send(pair.a.gameObject, name, trigger ? (object)pair.b : new Collision2D());
            Send(pair.b.gameObject, name, trigger ? (object)pair.a : new Collision2D());
        }

        static void Send(GameObject target, string name, object arg)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) Call(b, name, arg);
        }

        static void DestroyMarked()
        {
            foreach (Object o in destroyQueue.ToList())
            {
                GameObject go = o as GameObject;
                if (go != null) DestroyObject(go);
                else if (o is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            destroyQueue.Clear();
        }

        static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyObject(child.gameObject);
            go.transform.siblings.Remove(go.transform);
            // Components are marked destroyed without OnDisable or OnDestroy being sent. Unity
            // calls both when an object is destroyed.
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.destroyed = go.destroyed = true;
            objects.Remove(go);
        }

        internal static int SceneIndex(string name)
        {
            if (!sceneNames.Contains(name)) sceneNames.Add(name);
            return sceneNames.IndexOf(name);
        }
    }
}
