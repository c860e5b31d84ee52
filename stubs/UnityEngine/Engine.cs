// A plain stand-in for the Unity engine: the frame loop that calls the scripts as Unity would,
// at a fixed 50 frames a second. There is no geometry and no gravity: the host says what touches what.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float dt = 0.02f;
        public static int frame;
        public static bool quit;
        internal static string next;
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(IEnumerator routine, double wake)> routines = new List<(IEnumerator, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        static List<(GameObject a, GameObject b, bool on)> changes = new List<(GameObject, GameObject, bool)>();

        public static double time => frame * (double)dt;

        public static void Register(string scene, Action build) => scenes[scene] = build;

        // Drops the scene's objects and coroutines, and builds the scene registered under that name.
        public static void Load(string scene)
        {
            next = null;
            if (!scenes.TryGetValue(scene, out var build))
            {
                Console.WriteLine("error: no scene named " + scene);
                return;
            }
            objects.Clear();
            routines.Clear();
            contacts.Clear();
            changes.Clear();
            Console.WriteLine("scene " + scene);
            build();
        }

        // a and b start (on) or stop touching; the next physics step sends the messages.
        public static void Touch(GameObject a, GameObject b, bool on) => changes.Add((a, b, on));

        // The keys held down so far are let go before the next frame.
        public static void LetGo() => Input.held = new HashSet<KeyCode>();

        // One frame, with these keys held.
        public static void Frame(params KeyCode[] keys)
        {
            if (quit) return;
            Input.down = new HashSet<KeyCode>(keys.Except(Input.held));
            Input.held = new HashSet<KeyCode>(keys);
            var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (var s in scripts.Where(s => s.enabled && !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            foreach (var s in scripts.Where(s => s.enabled)) Call(s, "FixedUpdate");
            Physics();
            foreach (var s in scripts.Where(s => s.enabled)) Call(s, "Update");
            Predicate<(IEnumerator, double wake)> isDue = r => time >= r.wake - 1e-6;
            var due = routines.FindAll(isDue);
            routines.RemoveAll(isDue);
            foreach (var r in due) Run(r.routine);
            frame++;
            if (next != null) Load(next);
        }

        internal static void Run(IEnumerator routine)
        {
            // Only WaitForSeconds may be yielded here. Unity also accepts null and other yield
            // instructions, which this cast rejects.
            if (routine.MoveNext()) routines.Add((routine, time + ((WaitForSeconds)routine.Current).seconds));
        }

        static void Physics()
        {
            foreach (var rb in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(rb => rb != null))
            {
                float keep = 1 / (1 + rb.drag * dt);
                rb.velocity = new Vector2((rb.velocity.x + rb.force.x * dt) * keep, (rb.velocity.y + rb.force.y * dt) * keep);
                rb.force = Vector2.zero;
                rb.transform.position += new Vector3(rb.velocity.x * dt, rb.velocity.y * dt, 0);
            }
            var now = changes;
            changes = new List<(GameObject, GameObject, bool)>();
            foreach (var (a, b, on) in now.Where(c => !c.on)) if (contacts.Remove((a, b))) Contact(a, b, "Exit");
            foreach (var (a, b) in contacts) Contact(a, b, "Stay");
            foreach (var (a, b, on) in now.Where(c => c.on && !contacts.Contains((c.a, c.b))))
            {
                contacts.Add((a, b));
                Contact(a, b, "Enter");
            }
        }

        // Sends the contact's message to both objects' scripts, disabled ones too: a trigger when either is one.
        static void Contact(GameObject a, GameObject b, string phase)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            bool trigger = ca.isTrigger || cb.isTrigger;
            // Unlike Unity, which sends OnTriggerStay2D every physics step while a trigger
            // overlaps, this stub never sends it.
            if (trigger && phase == "Stay") return;
            foreach (var (self, other) in new[] { (a, cb), (b, ca) })
                foreach (var s in self.components.OfType<MonoBehaviour>().ToArray())
                    Call(s, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? other : new Collision2D { collider = other });
        }

        static void Call(MonoBehaviour script, string method, params object[] args) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
    }
}
