// Stand-in for the Unity engine (not Unity's own code): the components the game's scripts use.
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Position, scale and parent of a GameObject.
    /// </summary>
    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parent;
        readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count;

        public void SetParent(Transform parent) {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    /// <summary>
    /// A body the physics step moves by its velocity each frame.
    /// </summary>
    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public bool isKinematic;
    }

    /// <summary>
    /// A box of the given size centred on its object's x and y; a trigger reports contacts without
    /// blocking.
    /// </summary>
    public class Collider2D : Behaviour {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    /// <summary>
    /// What a solid contact reports: the other object.
    /// </summary>
    public class Collision2D {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other) {
            gameObject = other;
        }
    }

    /// <summary>
    /// Holds the animation parameters a script sets.
    /// </summary>
    public class Animator : Behaviour {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }
}
