// Stand-in for the engine: time, random numbers and the small value types (Mathf, Color, Rect, Ray).
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static int frameCount;

        public static float deltaTime { get; private set; }
        public static float time => (float)now;

        // Whether a moment has come, allowing for float frame lengths that add up a little short.
        internal static bool Reached(double at) => at <= now + 1e-6;

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            now += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = 0;
            now = 0;
            frameCount = 0;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0 from the start, so every run draws the same numbers until seed is set;
        /// Unity starts its generator from a seed that varies between runs.
        /// </summary>
        static System.Random source = new System.Random(0);
        static int seedValue;

        public static int seed
        {
            get => seedValue;
            set => source = new System.Random(seedValue = value);
        }

        // The maximum is excluded.
        public static int Range(int min, int max) => max > min ? min + source.Next(max - min) : min;

        // Both bounds are included.
        public static float Range(float min, float max) => min + (max - min) * value;

        public static float value => (float)(source.Next(0x1000001) / (double)0x1000000);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (v.sqrMagnitude > 1f);
                return v;
            }
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float f) => Math.Abs(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color white => new Color(1, 1, 1);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Ray
    {
        Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            dir = direction.normalized;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get => dir; set => dir = value.normalized; }

        public Vector3 GetPoint(float distance) => origin + dir * distance;
    }

    /// <summary>
    /// Only two key codes exist here, with the values Unity gives them; Unity's KeyCode has many
    /// more.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }
}
