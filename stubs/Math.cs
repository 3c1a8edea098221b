// Stand-in for the Unity engine (UnityEngine): vectors, quaternions, colours, rects, rays, Mathf and Random.
// Written from what the game's scripts call; Unity conventions (left-handed, degrees, Euler order Z, X, Y).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public Vector2 normalized
        {
            get
            {
                float m = (float)Math.Sqrt(x * x + y * y);
                return m > 1e-5f ? new Vector2(x / m, y / m) : new Vector2(0, 0);
            }
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return FormattableString.Invariant($"({x:F1}, {y:F1})"); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        internal static readonly Vector3 up = new Vector3(0, 1, 0);
        internal static readonly Vector3 forward = new Vector3(0, 0, 1);
        internal static readonly Vector3 right = new Vector3(1, 0, 0);
        internal static readonly Vector3 one = new Vector3(1, 1, 1);

        internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this / m : new Vector3(0, 0, 0);
            }
        }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
        internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        internal static Vector3 Unscale(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x != 0 ? a.x / b.x : 0, b.y != 0 ? a.y / b.y : 0, b.z != 0 ? a.z / b.z : 0);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        // Approximate, as in Unity: equal when closer than 1e-5.
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override string ToString() { return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})"); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Unity applies z, then x, then y: q = qy * qx * qz.
        public static Quaternion Euler(float x, float y, float z)
        {
            float d = Mathf.Deg2Rad * 0.5f;
            var qx = new Quaternion((float)Math.Sin(x * d), 0, 0, (float)Math.Cos(x * d));
            var qy = new Quaternion(0, (float)Math.Sin(y * d), 0, (float)Math.Cos(y * d));
            var qz = new Quaternion(0, 0, (float)Math.Sin(z * d), (float)Math.Cos(z * d));
            return qy * qx * qz;
        }
        internal static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = Normalized(this);
                float r12 = 2 * (q.y * q.z - q.x * q.w);
                float r02 = 2 * (q.x * q.z + q.y * q.w), r22 = 1 - 2 * (q.x * q.x + q.y * q.y);
                float r10 = 2 * (q.x * q.y + q.z * q.w), r11 = 1 - 2 * (q.x * q.x + q.z * q.z);
                float r00 = 1 - 2 * (q.y * q.y + q.z * q.z), r20 = 2 * (q.x * q.z - q.y * q.w);
                double ex = Math.Asin(Math.Clamp(-r12, -1f, 1f)), ey, ez;
                if (Math.Abs(r12) < 0.9999f) { ey = Math.Atan2(r02, r22); ez = Math.Atan2(r10, r11); }
                else { ey = Math.Atan2(-r20, r00); ez = 0; }
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
            set { this = Euler(value.x, value.y, value.z); }
        }

        static float Wrap(double rad)
        {
            float d = (float)(rad * Mathf.Rad2Deg) % 360f;
            return d < 0 ? d + 360f : d;
        }

        internal static Quaternion Normalized(Quaternion q)
        {
            float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return m > 1e-6f ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : identity;
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            q = Normalized(q);
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            a = Normalized(a); b = Normalized(b);
            float dot = Dot(a, b);
            if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
            float wa, wb;
            if (dot > 0.9995f) { wa = 1 - t; wb = t; }
            else
            {
                double th = Math.Acos(dot), s = Math.Sin(th);
                wa = (float)(Math.Sin((1 - t) * th) / s); wb = (float)(Math.Sin(t * th) / s);
            }
            return Normalized(new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb));
        }

        /// <summary>
        /// Angle normalizes both rotations before taking their dot product, so quaternions that are
        /// not unit length still give a true angle here. Unity takes the dot product of the inputs
        /// as given, so the two differ only for quaternions that are not unit length.
        /// </summary>
        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Math.Min(Math.Abs(Dot(Normalized(a), Normalized(b))), 1f);
            return dot > 0.999999f ? 0f : (float)(Math.Acos(dot) * 2 * Mathf.Rad2Deg);
        }

        // Rotation whose forward (z) looks along dir, with y as close to up as possible.
        internal static Quaternion LookRotation(Vector3 dir, Vector3 up)
        {
            Vector3 f = dir.normalized;
            if (f.magnitude == 0) return identity;
            Vector3 r = Vector3.Cross(up, f).normalized;
            if (r.magnitude == 0) r = Vector3.Cross(new Vector3(0, 0, -1), f).normalized; // looking straight up or down
            Vector3 u = Vector3.Cross(f, r);
            // Columns r, u, f form the rotation matrix.
            float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
            float tr = m00 + m11 + m22;
            Quaternion q;
            if (tr > 0)
            {
                float s = (float)Math.Sqrt(tr + 1) * 2;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return Normalized(q);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            q = Normalized(q);
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        internal static Color white { get { return new Color(1, 1, 1); } }
        public override string ToString() { return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    public struct Ray
    {
        Vector3 o, d;
        internal Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
        public Vector3 origin { get { return o; } }
        public Vector3 direction { get { return d; } }
    }

    public struct RaycastHit
    {
        internal Vector3 p; internal Collider c; internal float distance;
        public Vector3 point { get { return p; } }
        public Collider collider { get { return c; } }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180.0 / Math.PI);
        internal const float Deg2Rad = (float)(Math.PI / 180.0);
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Round(float f) { return (float)Math.Round(f); }   // to even, as in Unity
        public static float Atan(float f) { return (float)Math.Atan(f); }
        internal static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
    }

    public static class Random
    {
        /// <summary>
        /// The generator starts from the fixed Seed on every run and again after Reseed, so the
        /// same calls give the same numbers each time. Unity starts from a different seed on each
        /// launch.
        /// </summary>
        static System.Random rng = new System.Random(Seed);
        internal const int Seed = 12345;
        internal static void Reseed() { rng = new System.Random(Seed); }

        /// <summary>
        /// NextDouble never returns 1, so this value is at least 0 and always below 1, while
        /// Unity's Random.value can also be exactly 1.
        /// </summary>
        public static float value { get { return (float)rng.NextDouble(); } }
        // The upper bound is excluded, as in Unity's int overload.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }
}
