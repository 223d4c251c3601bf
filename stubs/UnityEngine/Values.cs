// Stand-in for the Unity engine (not Unity's own code): the value types and maths the game's
// scripts use.
using System;

namespace UnityEngine {
    /// <summary>
    /// A 2D vector.
    /// </summary>
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);

        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;

        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    }

    /// <summary>
    /// A 3D vector; z is depth in the 2D room.
    /// </summary>
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    }

    /// <summary>
    /// A rotation; the 2D room only uses none.
    /// </summary>
    public struct Quaternion {
        public static Quaternion identity => new Quaternion();
    }

    /// <summary>
    /// Float helpers.
    /// </summary>
    public static class Mathf {
        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    /// <summary>
    /// Random numbers, from a fixed seed so that a run can be repeated.
    /// </summary>
    public static class Random {
        static System.Random generator = new System.Random(0);

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>
        /// A whole number from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }
}
