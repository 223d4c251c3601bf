// Stand-in for the Unity engine (not Unity's own code): the frame loop, plain box physics, input,
// time and logging. The host side (the start and the tests) clears the room, sets input and runs
// frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Runs the room a fixed frame at a time: Start, FixedUpdate, physics, Update, then the due
    /// invokes and coroutines.
    /// </summary>
    public static class Engine {
        public const float frame = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invocations = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frames;

        internal static double now => frames * (double)frame;

        internal class Invocation {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
        }

        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
        }

        /// <summary>
        /// Destroys every object and starts the clock and the input again.
        /// </summary>
        public static void Clear() {
            objects.ToList().ForEach(Object.Destroy);
            contacts.Clear();
            Input.Clear();
            frames = 0;
        }

        /// <summary>
        /// Runs one frame. Scripts on objects activated or created during it begin on the next.
        /// </summary>
        public static void Step() {
            var scripts = objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started && s.Runs)) {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.started && s.Runs)) {
                Call(script, "FixedUpdate");
            }
            Physics();
            foreach (var script in scripts.Where(s => s.started && s.Runs)) {
                Call(script, "Update");
            }
            foreach (var invocation in invocations.ToList()) {
                if (invocations.Contains(invocation) && invocation.next <= now + 1e-6) {
                    invocation.next += invocation.rate;
                    Call(invocation.owner, invocation.method);
                }
            }
            foreach (var routine in routines.ToList()) {
                if (routines.Contains(routine) && routine.wake <= now + 1e-6) {
                    Resume(routine);
                }
            }
            Input.Clear(false);
            frames++;
        }

        internal static void Resume(Routine routine) {
            if (!routine.body.MoveNext()) {
                routines.Remove(routine);
            }
            else {
                routine.wake = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : frame / 2);
            }
        }

        internal static void Forget(GameObject gone) {
            objects.Remove(gone);
            invocations.RemoveAll(i => ReferenceEquals(i.owner.gameObject, gone));
            routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, gone));
        }

        /// <summary>
        /// Calls a script's method by name, private ones too, if the script has it.
        /// </summary>
        internal static void Call(MonoBehaviour script, string name, object argument = null) {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method)) {
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
        }

        static void Send(GameObject target, string message, object argument) =>
            target.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, message, argument));

        /// <summary>
        /// Moves each body by its velocity, undoes a step into a solid box, then sends the
        /// messages of contacts that begin, and of trigger contacts that end.
        /// </summary>
        static void Physics() {
            var live = objects.Where(o => o.active).ToList();
            var boxes = live.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var bodies = live.Where(o => o.GetComponent<Rigidbody2D>() != null).ToList();
            var pushed = new HashSet<(Collider2D, Collider2D)>();
            foreach (var mover in bodies) {
                var body = mover.GetComponent<Rigidbody2D>();
                if (body.velocity == Vector2.zero) {
                    continue;
                }
                var from = mover.transform.position;
                mover.transform.position = new Vector3(from.x + body.velocity.x * frame, from.y + body.velocity.y * frame, from.z);
                bool blocked = false;
                foreach (var a in boxes.Where(a => a.gameObject == mover && !a.isTrigger)) {
                    foreach (var b in boxes.Where(b => b.gameObject != mover && !b.isTrigger && Overlap(a, mover.transform.position, b))) {
                        pushed.Add(Pair(a, b));
                        blocked |= !Overlap(a, from, b);
                    }
                }
                if (blocked) {
                    mover.transform.position = from;
                }
            }

            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in boxes) {
                foreach (var b in boxes.Where(b => a.id < b.id && a.gameObject != b.gameObject)) {
                    bool moving = bodies.Contains(a.gameObject) || bodies.Contains(b.gameObject);
                    if (moving && (pushed.Contains((a, b)) || Overlap(a, a.transform.position, b))) {
                        touching.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in touching.Where(p => !contacts.Contains(p))) {
                if (a.isTrigger || b.isTrigger) {
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
            foreach (var (a, b) in contacts.Where(p => !touching.Contains(p))) {
                if ((a.isTrigger || b.isTrigger) && a.gameObject.active && b.gameObject.active && !a.destroyed && !b.destroyed) {
                    Send(a.gameObject, "OnTriggerExit2D", b);
                    Send(b.gameObject, "OnTriggerExit2D", a);
                }
            }
            contacts = touching;
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        static bool Overlap(Collider2D a, Vector3 at, Collider2D b) {
            var there = b.transform.position;
            return Math.Abs(at.x - there.x) * 2 < a.size.x + b.size.x && Math.Abs(at.y - there.y) * 2 < a.size.y + b.size.y;
        }
    }

    /// <summary>
    /// Input as the host sets it: axes hold their value until changed, buttons are down for one
    /// frame.
    /// </summary>
    public static class Input {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> pressed = new HashSet<string>();

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        public static bool anyKeyDown => pressed.Count > 0;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>
        /// Presses the button for the next frame.
        /// </summary>
        public static void Press(string buttonName) => pressed.Add(buttonName);

        internal static void Clear(bool axesToo = true) {
            pressed.Clear();
            if (axesToo) {
                axes.Clear();
            }
        }
    }

    /// <summary>
    /// The clock of the frame loop.
    /// </summary>
    public static class Time {
        public static float time => (float)Engine.now;

        public static float deltaTime => Engine.frame;

        public static int frameCount => Engine.frames;
    }

    /// <summary>
    /// Logging, to standard error.
    /// </summary>
    public static class Debug {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>
    /// Layer names, a project setting: the host names the layers it uses.
    /// </summary>
    public static class LayerMask {
        public static readonly string[] layers = new string[32];

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }
}
