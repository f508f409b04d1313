// Stand-in for Unity's value types and small static classes (Vector2, Vector3, Quaternion, Rect,
// Color, Ray, Mathf, Random, Debug, Screen, Time, Input, KeyCode, Application): the members the
// game's scripts call. Input and Screen are set by the Player (stubs/Player) before each frame.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public void Set(float newX, float newY) { x = newX; y = newY; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public float xMin { get { return x; } }
        public float yMin { get { return y; } }
        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        /// <summary>
        /// The value lies in [0, 1) in this stub, while Unity's range includes 1.
        /// </summary>
        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws NullReferenceException in this stub, unlike Unity, which logs
        /// "Null".
        /// </summary>
        public static void Log(object message) { Engine.Print(message.ToString()); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    /// <summary>One fixed step a frame, so deltaTime is the fixed step, 0.02 s.</summary>
    public static class Time
    {
        public static float deltaTime { get { return 0.02f; } }
        internal static int frame;
        public static float time { get { return frame * 0.02f; } }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        /// <summary>Set by the Player: the pointer in screen pixels, whether it is held, this frame's key.</summary>
        public static Vector3 mousePosition;
        public static bool pointerHeld;
        public static KeyCode key;
        internal static bool wasHeld;

        /// <summary>
        /// Any button other than 0 always reads false in this stub, while Unity also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && pointerHeld && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !pointerHeld && wasHeld; }
        public static bool GetKeyDown(KeyCode code) { return key == code; }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Print("quit");
        }
    }
}
