// Stand-in for the Unity engine (not rebuilt): its value types, maths, time, screen and enums.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static Vector2 operator /(Vector2 a, float d)
        {
            return new Vector2(a.x / d, a.y / d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public override string ToString()
        {
            return string.Format("({0:0.##}, {1:0.##})", x, y);
        }
    }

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

        public Vector3(float x, float y) : this(x, y, 0f)
        {
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float xMin
        {
            get { return x; }
        }

        public float yMin
        {
            get { return y; }
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public override string ToString()
        {
            return string.Format("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
        }
    }

    public struct Color
    {
        public static readonly Color white = new Color(1f, 1f, 1f);
        public static readonly Color blue = new Color(0f, 0f, 1f);
        public static readonly Color black = new Color(0f, 0f, 0f);

        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }

        public override string ToString()
        {
            return string.Format("RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// An all-zero value, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static readonly Quaternion identity = new Quaternion();
    }

    public static class Mathf
    {
        public static float Min(float a, float b)
        {
            return a < b ? a : b;
        }
    }

    public static class Random
    {
        static System.Random sRandom = new System.Random();

        public static float Range(float min, float max)
        {
            // Never returns max, since NextDouble stays below 1, unlike Unity's float Range, which
            // can return max.
            return min + (float)sRandom.NextDouble() * (max - min);
        }

        public static float RandomRange(float min, float max)
        {
            return Range(min, max);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s for every frame, unlike Unity, where deltaTime is the measured time of
        /// the last frame.
        /// </summary>
        public const float deltaTime = 0.02f;
        public const float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 × 480, unlike Unity, which reports the actual screen size.
        /// </summary>
        public const int width = 800;
        public const int height = 480;
    }

    public enum KeyCode { Space, Escape, Delete, R, Mouse0 }

    public enum ForceMode { Force, Impulse, Acceleration, VelocityChange }

    public enum FontStyle { Normal, Bold }

    public enum TextAnchor { UpperLeft, UpperCenter, MiddleCenter, MiddleRight }

    public enum ScaleMode { StretchToFill, ScaleToFit }

    public enum RuntimePlatform { LinuxPlayer, Android }
}
