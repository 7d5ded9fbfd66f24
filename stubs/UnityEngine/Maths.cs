// Stand-in for Unity's maths, colours, random numbers and frame time (Vector2, Vector3, Quaternion, Mathf,
// Color, Color32, Random, Time): only what the game's scripts call, doing the real maths.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float pX, float pY)
        {
            x = pX;
            y = pY;
        }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
            { return target; }
            float ratio = maxDistanceDelta / distance;
            return new Vector2(current.x + (target.x - current.x) * ratio, current.y + (target.y - current.y) * ratio);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return Mathf.Sqrt(Mathf.Pow(b.x - a.x, 2) + Mathf.Pow(b.y - a.y, 2));
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float pX, float pY, float pZ)
        {
            x = pX;
            y = pY;
            z = pZ;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static readonly Quaternion identity = new Quaternion { w = 1 };

        // Rotation by z, then x, then y degrees
        public static Quaternion Euler(float pX, float pY, float pZ)
        {
            float halfRadian = (float)System.Math.PI / 360f;
            float cx = (float)System.Math.Cos(pX * halfRadian), sx = (float)System.Math.Sin(pX * halfRadian);
            float cy = (float)System.Math.Cos(pY * halfRadian), sy = (float)System.Math.Sin(pY * halfRadian);
            float cz = (float)System.Math.Cos(pZ * halfRadian), sz = (float)System.Math.Sin(pZ * halfRadian);
            return new Quaternion {
                x = cy * sx * cz + sy * cx * sz,
                y = sy * cx * cz - cy * sx * sz,
                z = cy * cx * sz - sy * sx * cz,
                w = cy * cx * cz + sy * sx * sz
            };
        }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) { return (int)System.Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
        public static float Abs(float f) { return System.Math.Abs(f); }
        public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float pR, float pG, float pB, float pA)
        {
            r = pR;
            g = pG;
            b = pB;
            a = pA;
        }

        // Hue, saturation and value, each 0..1, to an opaque colour
        public static Color HSVToRGB(float H, float S, float V)
        {
            float sector = (H - Mathf.FloorToInt(H)) * 6f;
            int sectorIndex = Mathf.FloorToInt(sector);
            float f = sector - sectorIndex;
            float p = V * (1 - S);
            float q = V * (1 - S * f);
            float t = V * (1 - S * (1 - f));
            switch (sectorIndex)
            {
                case 0: return new Color(V, t, p, 1);
                case 1: return new Color(q, V, p, 1);
                case 2: return new Color(p, V, t, 1);
                case 3: return new Color(p, q, V, 1);
                case 4: return new Color(t, p, V, 1);
                default: return new Color(V, p, q, 1);
            }
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte pR, byte pG, byte pB, byte pA)
        {
            r = pR;
            g = pG;
            b = pB;
            a = pA;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public static class Random
    {
        /// <summary>
        /// In this stub the numbers come from System.Random, not from Unity's own generator, so a
        /// given InitState seed gives a different sequence here than in Unity.
        /// </summary>
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // min included, max excluded
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Scripts can only read this in Unity. In this stub, code in the same assembly can also
        /// set it, and nothing in this class advances it.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }
}
