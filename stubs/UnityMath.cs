/*
 * Stand-in for Unity's maths types (Vector2, Vector3, Quaternion, Mathf, Color, Rect): not Unity
 * itself, only the members the game scripts call, computed for real. Quaternion work goes through
 * System.Numerics; Euler angles are in degrees and applied Z, then X, then Y, as in Unity.
 */
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x;
	public float y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
}

public struct Vector3 {
	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

	/// <summary>
	/// A critically damped spring toward target that reaches it in about smoothTime seconds, one
	/// Time.deltaTime step a call; velocity carries the motion between calls.
	/// </summary>
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
		float omega = 2f / smoothTime;
		float k = omega * Time.deltaTime;
		float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
		Vector3 change = current - target;
		Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
		currentVelocity = (currentVelocity - temp * omega) * decay;
		return target + (change + temp) * decay;
	}
}

public struct Quaternion {
	public float x;
	public float y;
	public float z;
	public float w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	private Quaternion(System.Numerics.Quaternion q) : this(q.X, q.Y, q.Z, q.W) {}

	private System.Numerics.Quaternion numerics { get { return new System.Numerics.Quaternion(x, y, z, w); } }

	public static Quaternion Euler(float x, float y, float z) {
		return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
	}

	/// <summary>
	/// The angles that Euler turns back into this rotation, each from 0 to 360.
	/// </summary>
	public Vector3 eulerAngles {
		get {
			float sinX = Math.Clamp(2f * (w * x - y * z), -1f, 1f);
			float ax = (float)Math.Asin(sinX);
			float ay = (float)Math.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y));
			float az = (float)Math.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z));
			return new Vector3(degrees(ax), degrees(ay), degrees(az));
		}
	}

	private static float degrees(float radians) {
		float d = radians * Mathf.Rad2Deg % 360f;
		return d < 0 ? d + 360f : d;
	}

	/// <summary>
	/// The rotation that turns the z axis toward forward, keeping the y axis up.
	/// </summary>
	public static Quaternion LookRotation(Vector3 forward) {
		float yaw = (float)Math.Atan2(forward.x, forward.z);
		float pitch = -(float)Math.Asin(Math.Clamp(forward.y / forward.magnitude, -1f, 1f));
		return Euler(pitch * Mathf.Rad2Deg, yaw * Mathf.Rad2Deg, 0);
	}

	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
		return new Quaternion(System.Numerics.Quaternion.Slerp(a.numerics, b.numerics, Math.Clamp(t, 0f, 1f)));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.numerics * b.numerics); }
}

public static class Mathf {
	public const float Deg2Rad = (float)(Math.PI / 180);
	public const float Rad2Deg = (float)(180 / Math.PI);

	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	public static float Tan(float f) { return (float)Math.Tan(f); }
	public static float Atan(float f) { return (float)Math.Atan(f); }
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
}

public struct Color {
	public float r;
	public float g;
	public float b;
	public float a;

	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct Rect {
	public float x;
	public float y;
	public float width;
	public float height;

	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

}
