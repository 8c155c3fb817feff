// Stand-in for the Unity engine's math types (UnityEngine): Vector3, Quaternion, Mathf, Random and
// Color, handing the work on to System.Numerics.
using System;
using N = System.Numerics;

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

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 right
        {
            get { return new Vector3(1, 0, 0); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public static implicit operator N.Vector3(Vector3 v)
        {
            return new N.Vector3(v.x, v.y, v.z);
        }

        public static implicit operator Vector3(N.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return (N.Vector3)a + (N.Vector3)b;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return (N.Vector3)a - (N.Vector3)b;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return (N.Vector3)a * d;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return N.Vector3.Lerp(a, b, Mathf.Clamp01(t));
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return N.Vector3.Distance(a, b);
        }

        public override string ToString()
        {
            // Formats with the current culture, as Color.ToString below does too, so some systems
            // print a comma for the decimal point; Unity formats both with the invariant culture.
            return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
        }
    }

    public struct Quaternion
    {
        N.Quaternion value;

        Quaternion(N.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(N.Quaternion.Identity); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            float yaw = MathF.Atan2(forward.x, forward.z);
            float pitch = -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z));
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(yaw, pitch, 0));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Slerp(a.value, b.value, Mathf.Clamp01(t)));
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(N.Quaternion.Inverse(rotation.value));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.value * b.value);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return N.Vector3.Transform(point, rotation.value);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;

        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0, 1);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                N.Vector3 point;
                do
                {
                    point = new N.Vector3(random.NextSingle(), random.NextSingle(), random.NextSingle()) * 2 - N.Vector3.One;
                }
                while (point.LengthSquared() > 1);
                return point;
            }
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
            return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")";
        }
    }
}
