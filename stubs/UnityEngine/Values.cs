// Stand-in for UnityEngine's value types (Vector2, Vector3, Rect, Color, Mathf, KeyCode) and attributes.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format("({0}, {1})", x, y); }
    }

    [Serializable]
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// The components are written with default float formatting, unlike Unity, which rounds
        /// them to a fixed number of decimals.
        /// </summary>
        public override string ToString() { return string.Format("({0}, {1}, {2})", x, y, z); }
    }

    [Serializable]
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    [Serializable]
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
    }

    public enum KeyCode
    {
        None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
