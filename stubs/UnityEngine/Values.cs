// Stand-in for the Unity 4 engine's value types: only the members that src/, the scenes and the tests use.
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
	internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	/// <summary>
	/// A zero vector gives NaN components here, where Unity returns the zero vector.
	/// </summary>
	internal Vector3 normalized => this * (1 / (float)Math.Sqrt(Dot(this, this)));
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

// Holds the Euler angles and turns a vector about z, then x, then y, as Unity's Euler does.
public struct Quaternion {
	Vector3 euler;
	bool reverse;
	public static Quaternion identity => new Quaternion();
	public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
	internal Quaternion inverse => new Quaternion { euler = euler * -1, reverse = !reverse };
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 a = q.euler * (float)(Math.PI / 180);
		return q.reverse ? Z(X(Y(v, a.y), a.x), a.z) : Y(X(Z(v, a.z), a.x), a.y);
	}
	static Vector3 X(Vector3 v, float a) => new Vector3(v.x, v.y * (float)Math.Cos(a) - v.z * (float)Math.Sin(a), v.y * (float)Math.Sin(a) + v.z * (float)Math.Cos(a));
	static Vector3 Y(Vector3 v, float a) => new Vector3(v.x * (float)Math.Cos(a) + v.z * (float)Math.Sin(a), v.y, v.z * (float)Math.Cos(a) - v.x * (float)Math.Sin(a));
	static Vector3 Z(Vector3 v, float a) => new Vector3(v.x * (float)Math.Cos(a) - v.y * (float)Math.Sin(a), v.x * (float)Math.Sin(a) + v.y * (float)Math.Cos(a), v.z);
}

// Keeps only the scale, which is all that GUI.matrix needs.
public struct Matrix4x4 {
	internal Vector3 scale;
	public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { scale = s };
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public override string ToString() => $"{x:0.#},{y:0.#} {width:0.#}x{height:0.#}";
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit {
	public Transform transform;
	public Collider collider;
}

public struct Color {
	/// <summary>
	/// All components are zero here, not Unity's opaque green.
	/// </summary>
	public static Color green => new Color();
}

public enum KeyCode { None, Escape = 27 }

public static class Mathf {
	public static float Clamp(float v, float min, float max) => Math.Min(Math.Max(v, min), max);
	public static float Abs(float v) => Math.Abs(v);
	public static float DeltaAngle(float a, float b) { float d = ((b - a) % 360 + 360) % 360; return d > 180 ? d - 360 : d; }
}
}
