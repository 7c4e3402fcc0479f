// Stand-in for the Unity engine, written from the calls in src/: vectors, rotations and colours.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Vector3.normalized returns a zero vector for a zero or near-zero vector; this stub
    /// multiplies by 1 / 0, which gives infinity, so every component comes out as NaN.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return this * (1 / magnitude); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// A rotation, kept as the direction that it faces; identity faces +z.
    /// </summary>
    public struct Quaternion
    {
        /// <summary>
        /// Unity's Quaternion holds four components, x, y, z and w. This stub keeps only a facing
        /// direction, so any roll about that direction is lost.
        /// </summary>
        internal Vector3 facing;

        public static Quaternion identity
        {
            get { return new Quaternion { facing = new Vector3(0, 0, 1) }; }
        }

        /// <summary>
        /// A zero direction gives identity, as in the engine.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            return forward.magnitude > 0 ? new Quaternion { facing = forward.normalized } : identity;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red
        {
            get { return new Color(1, 0, 0, 1); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }
}
