// Stand-in for the Unity engine (not Unity's own code): objects, components and scripts as the
// game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// Base of everything the engine holds; a destroyed object compares equal to null.
    /// </summary>
    public class Object {
        static int count;
        internal int id = ++count;
        internal bool destroyed;

        public string name;

        public static bool operator ==(Object a, Object b) {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Copies the object with its components and their field values; the copy keeps the
        /// original's active state.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer, active = original.active };
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Skip(1)) {
                var clone = (Component)component.MemberwiseClone();
                clone.id = ++count;
                if (clone is MonoBehaviour script) {
                    script.awoken = script.started = false;
                }
                copy.Add(clone);
            }
            return copy;
        }

        public static void Destroy(Object obj) {
            obj.destroyed = true;
            if (obj is GameObject gameObject) {
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.SetParent(null);
                Engine.Forget(gameObject);
            }
        }

        public static void DestroyObject(Object obj) => Destroy(obj);
    }

    /// <summary>
    /// An object in the room: a name, a tag, a layer, a transform and components.
    /// </summary>
    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = Add(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        /// <summary>
        /// Activating wakes scripts that have not woken yet; deactivating ends the object's
        /// coroutines.
        /// </summary>
        public void SetActive(bool value) {
            if (value == active) {
                return;
            }
            active = value;
            if (value) {
                components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Wake());
            }
            else {
                Engine.routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, this));
            }
        }

        internal T Add<T>(T component) where T : Component {
            component.gameObject = this;
            components.Add(component);
            if (active && component is MonoBehaviour script) {
                script.Wake();
            }
            return component;
        }

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: the engine calls its Awake, Start, FixedUpdate, Update and messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        internal bool Runs => enabled && gameObject.active && !destroyed;

        internal void Wake() {
            if (!awoken) {
                awoken = true;
                Engine.Call(this, "Awake");
            }
        }

        public static void print(object message) => Debug.Log(message);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invocations.Add(new Engine.Invocation { owner = this, method = methodName, next = Engine.now + time, rate = repeatRate });

        public void CancelInvoke(string methodName) =>
            Engine.invocations.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);

        /// <summary>
        /// Runs the routine at once up to its first yield, then on from the frame its wait ends.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            var running = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(running);
            Engine.Resume(running);
        }

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this));
    }

    /// <summary>
    /// What a coroutine yields to wait.
    /// </summary>
    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}
