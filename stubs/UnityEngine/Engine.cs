// Stand-in for the game engine's player loop: the scene's objects, the messages sent to scripts,
// Invoke timers, coroutines, 2D trigger physics, scene loading and the console that prints.
using System.Collections;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double wake;
            public int frame;
            public bool done;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<Routine> routines = new List<Routine>();
        internal static double time;
        internal static bool loading;
        static int frame;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>What the engine printed since the host last read it.</summary>
        public static StringBuilder output = new StringBuilder();

        /// <summary>The scene's objects that have no parent, in order of creation.</summary>
        public static List<GameObject> roots { get { return objects.FindAll(o => o.transform.parent == null); } }

        internal static void Print(string line)
        {
            output.AppendLine(line);
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m;
            (Type, string) key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out m))
            {
                m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, b, message);
            }
        }

        static void Report(Exception e, MonoBehaviour b, string where)
        {
            Print(e.GetType().Name + ": " + e.Message + " (" + b.GetType().Name + "." + where + ")");
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.isOn && b.gameObject.activeInHierarchy)
            {
                b.isOn = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Activate(GameObject o)
        {
            foreach (Component c in o.components.ToArray())
            {
                if (c is MonoBehaviour b && o.activeInHierarchy) Wake(b);
            }
            foreach (Transform child in o.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && o.activeInHierarchy) Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject o)
        {
            foreach (Component c in o.components.ToArray())
            {
                if (c is MonoBehaviour b && b.isOn)
                {
                    b.isOn = false;
                    routines.ForEach(r => r.done |= r.owner == b);
                    Send(b, "OnDisable");
                }
            }
            foreach (Transform child in o.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext())
                {
                    r.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                r.done = true;
                Report(e, r.owner, "coroutine");
                return;
            }
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.wake = time + (wait == null ? 0 : wait.seconds);
            r.frame = frame;
        }

        /// <summary>Runs one frame of 1/60 s of game time times Time.timeScale.</summary>
        public static void Frame()
        {
            // Every frame advances game time by exactly 1/60 s times Time.timeScale, unlike Unity,
            // whose frame time follows the real clock.
            double dt = Time.timeScale / 60.0;
            time += dt;
            frame++;

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.isOn && b.enabled && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }

            if (dt > 0) Physics((float)dt);

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.isOn && b.enabled && b.started) Send(b, "Update");
            }

            foreach (Timer t in timers.Where(t => t.due <= time + 1e-6).OrderBy(t => t.due).ToList())
            {
                if (!timers.Contains(t)) continue;
                if (t.rate > 0) t.due += t.rate;
                else timers.Remove(t);
                Send(t.owner, t.method);
            }

            foreach (Routine r in routines.ToArray())
            {
                if (!r.done && r.frame < frame && r.wake <= time + 1e-6) Step(r);
            }
            routines.RemoveAll(r => r.done);

            if (SceneManager.next != null)
            {
                string next = SceneManager.next;
                SceneManager.next = null;
                Load(next);
            }
        }

        static void Physics(float dt)
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject o in objects)
            {
                if (!o.activeInHierarchy) continue;
                Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    Vector3 p = o.transform.position;
                    // A Rigidbody2D here moves only by its velocity with no gravity, unlike Unity,
                    // where a dynamic body also falls under gravity.
                    o.transform.position = new Vector3(p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
                }
                foreach (Component c in o.components)
                {
                    if (c is Collider2D col && col.enabled) colliders.Add(col);
                }
            }

            // Any two enabled colliders under different roots touch when circles of radius times
            // the x scales overlap. Unlike Unity, no Rigidbody2D is needed, shapes are ignored,
            // and only OnTriggerEnter2D is sent, never exit or stay.
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (Root(a.transform) == Root(b.transform)) continue;
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    float dx = pa.x - pb.x, dy = pa.y - pb.y, reach = Radius(a) + Radius(b);
                    if (dx * dx + dy * dy < reach * reach) now.Add((a, b));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (touching.Contains((a, b))) continue;
                Trigger(a, b);
                Trigger(b, a);
            }
            touching = now;
        }

        static Transform Root(Transform t)
        {
            return t.parent == null ? t : Root(t.parent);
        }

        static float Radius(Collider2D c)
        {
            float r = c.radius;
            for (Transform t = c.transform; t != null; t = t.parent) r *= Math.Abs(t.localScale.x);
            return r;
        }

        static void Trigger(Collider2D to, Collider2D other)
        {
            foreach (Component c in to.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour b && b.isOn) Send(b, "OnTriggerEnter2D", other);
            }
        }

        /// <summary>Drops the scene's objects, builds the named scene and wakes its objects.</summary>
        public static void Load(string name)
        {
            foreach (GameObject o in roots)
            {
                // Loading sends OnDisable to the old scene's scripts but not OnDestroy, which
                // Unity sends to every object of a scene it unloads.
                if (o.activeSelf) Deactivate(o);
            }
            objects.Clear();
            behaviours.Clear();
            timers.Clear();
            routines.Clear();
            touching.Clear();

            loading = true;
            SceneManager.scenes[name]();
            loading = false;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.gameObject.activeInHierarchy) Wake(b);
            }
        }
    }
}
