// Stand-in for the Unity engine: vectors, rotations, colours and random numbers, handed on to System.Numerics.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal N.Vector3 Num => new N.Vector3(x, y, z);

        public static Vector3 zero => default;
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float sqrMagnitude => Num.LengthSquared();
        internal Vector3 normalized => sqrMagnitude > 0 ? new Vector3(N.Vector3.Normalize(Num)) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.Num + b.Num);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.Num - b.Num);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.Num * d);

        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.Num, b.Num);
        internal static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a.Num, b.Num);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float length = d.Num.Length();
            return length <= maxDistanceDelta || length == 0 ? target : current + d * (maxDistanceDelta / length);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        internal N.Quaternion q;

        internal Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Unity's order: z, then x, then y, in degrees.
        public static Quaternion Euler(Vector3 euler) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));

        public Vector3 eulerAngles
        {
            get
            {
                float x = q.X, y = q.Y, z = q.Z, w = q.W;
                float pitch = System.MathF.Asin(System.Math.Clamp(-2 * (y * z - w * x), -1, 1));
                float yaw = System.MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float roll = System.MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Wrap(pitch), Wrap(yaw), Wrap(roll));
            }
        }

        static float Wrap(float radians) => (radians * Mathf.Rad2Deg + 360) % 360;

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion r, Vector3 v) => new Vector3(N.Vector3.Transform(v.Num, r.q));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, System.Math.Clamp(t, 0, 1)));
        internal static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public static class Mathf
    {
        internal const float Deg2Rad = System.MathF.PI / 180, Rad2Deg = 180 / System.MathF.PI;

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Cos(float f) => System.MathF.Cos(f);
        public static float Sin(float f) => System.MathF.Sin(f);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The top is excluded; an empty range gives its bottom.
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
        /// <summary>
        /// The top is excluded here, because NextDouble stays below 1, while Unity's float Range
        /// can return max itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);

        public static Vector3 onUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (v.sqrMagnitude > 1 || v.sqrMagnitude < 1e-6f);
                return v.normalized;
            }
        }
    }
}
