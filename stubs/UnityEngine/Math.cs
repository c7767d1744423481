// Stand-in for the Unity engine: vectors, rotations, colours and random numbers as src/ uses them.
using System;

namespace UnityEngine
{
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        internal static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        internal Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        // Unsigned angle in degrees, 0 to 180.
        public static float Angle(Vector3 from, Vector3 to)
        {
            float m = from.magnitude * to.magnitude;
            if (m < 1e-10f)
            {
                return 0f;
            }
            return MathF.Acos(Math.Clamp(Dot(from, to) / m, -1f, 1f)) * 180f / MathF.PI;
        }

        // Negative when the turn from 'from' to 'to' is clockwise about the axis.
        public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
        {
            return Dot(axis, Cross(from, to)) < 0 ? -Angle(from, to) : Angle(from, to);
        }

        // Turns the direction by the fraction t of the angle between them, and blends the length.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float length = a.magnitude + (b.magnitude - a.magnitude) * t;
            return Quaternion.AngleAxis(Angle(a, b) * t, Quaternion.TurnAxis(a, b)) * a.normalized * length;
        }

        // A critically damped spring towards the target, using the frame's deltaTime.
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            float omega = 2f / Math.Max(0.0001f, smoothTime);
            float x = omega * Time.deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target;
            Vector3 temp = (velocity + omega * change) * Time.deltaTime;
            velocity = (velocity - omega * temp) * decay;
            return target + (change + temp) * decay;
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            float half = angle * MathF.PI / 360f;
            float s = MathF.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(half));
        }

        // Turns z degrees about z, then x about x, then y about y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        internal static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        internal static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            if (from.magnitude < 1e-5f || to.magnitude < 1e-5f)
            {
                return identity;
            }
            return AngleAxis(Vector3.Angle(from, to), TurnAxis(from, to));
        }

        // The axis that turns a towards b; a half turn between opposite vectors goes about z where it can.
        internal static Vector3 TurnAxis(Vector3 a, Vector3 b)
        {
            Vector3 axis = Vector3.Cross(a, b);
            if (axis.magnitude > 1e-6f * a.magnitude * b.magnitude)
            {
                return axis;
            }
            axis = Vector3.Cross(a, Vector3.forward);
            return axis.magnitude > 1e-6f ? Vector3.forward : Vector3.right;
        }

        internal Quaternion inverse => new Quaternion(-x, -y, -z, w);

        public Vector3 eulerAngles
        {
            get
            {
                float ex = MathF.Asin(Math.Clamp(2f * (w * x - y * z), -1f, 1f));
                float ey = MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                float ez = MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(float radians)
        {
            float d = radians * 180f / MathF.PI;
            d = d < 0 ? d + 360f : d;
            return d >= 359.9995f ? 0f : d;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.inverse;
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        /// <summary>
        /// Numbers come from System.Random, so a given seed yields a different sequence than
        /// Unity's Random does.
        /// </summary>
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // The maximum is excluded.
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;

        // Both ends are included.
        public static float Range(float min, float max) => min + (max - min) * generator.Next(0, 0x1000001) / 0x1000000;

        public static int RandomRange(int min, int max) => Range(min, max);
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

        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
    }
}
