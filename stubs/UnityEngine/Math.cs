// Stand-in for the engine's math types: vectors, rotations, colours and Mathf, as the scripts call them.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float sngLength = magnitude; return sngLength > 1e-5f ? this / sngLength : zero; } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 objAxis = new Vector3(q.x, q.y, q.z);
			Vector3 objT = Vector3.Cross(objAxis, v) * 2;
			return v + objT * q.w + Vector3.Cross(objAxis, objT);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		static Quaternion AngleAxis(float sngDegrees, Vector3 objAxis)
		{
			float sngHalf = sngDegrees * Mathf.Deg2Rad / 2;
			float sngSin = (float)Math.Sin(sngHalf);
			return new Quaternion(objAxis.x * sngSin, objAxis.y * sngSin, objAxis.z * sngSin, (float)Math.Cos(sngHalf));
		}

		// Turns about z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 objEuler) { return Euler(objEuler.x, objEuler.y, objEuler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 objForward = this * Vector3.forward;
				Vector3 objUp = this * Vector3.up;
				Vector3 objRight = this * new Vector3(1, 0, 0);
				float sngX = (float)Math.Asin(Mathf.Clamp(-objForward.y, -1f, 1f));
				float sngY, sngZ;
				if (Math.Abs(objForward.y) < 0.9999f)
				{
					sngY = (float)Math.Atan2(objForward.x, objForward.z);
					sngZ = (float)Math.Atan2(objRight.y, objUp.y);
				}
				else
				{
					sngY = (float)Math.Atan2(-objRight.z, objRight.x);
					sngZ = 0;
				}
				return new Vector3(Wrap(sngX * Mathf.Rad2Deg), Wrap(sngY * Mathf.Rad2Deg), Wrap(sngZ * Mathf.Rad2Deg));
			}
		}

		static float Wrap(float sngDegrees)
		{
			sngDegrees %= 360;
			return sngDegrees < 0 ? sngDegrees + 360 : sngDegrees;
		}

		public static Quaternion LookRotation(Vector3 objForward) { return LookRotation(objForward, Vector3.up); }

		/// <summary>
		/// The up vector is ignored: the result is only yaw and pitch from objForward, with no
		/// roll, while Unity turns the result so that its up leans toward objUp.
		/// </summary>
		public static Quaternion LookRotation(Vector3 objForward, Vector3 objUp)
		{
			if (objForward.sqrMagnitude < 1e-10f)
			{
				return identity;
			}
			objForward = objForward.normalized;
			float sngYaw = (float)Math.Atan2(objForward.x, objForward.z) * Mathf.Rad2Deg;
			float sngPitch = (float)Math.Asin(Mathf.Clamp(-objForward.y, -1f, 1f)) * Mathf.Rad2Deg;
			return Euler(sngPitch, sngYaw, 0);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Clamp(float f, float min, float max) { return f < min ? min : (f > max ? max : f); }
		public static int Clamp(int i, int min, int max) { return i < min ? min : (i > max ? max : i); }
	}

	// Seedable, as the tests need.
	public static class Random
	{
		static System.Random m_objRandom = new System.Random();
		public static void InitState(int intSeed) { m_objRandom = new System.Random(intSeed); }
		public static int Range(int min, int max) { return max <= min ? min : m_objRandom.Next(min, max); }
		/// <summary>
		/// max is never returned, since NextDouble stays below 1, while Unity's float Range
		/// includes both ends; Range(0f, 1f) gives 0 up to just under 1.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)m_objRandom.NextDouble() * (max - min); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		/// <summary>
		/// Compares each channel exactly, whereas Unity's Color equality allows a tiny difference.
		/// </summary>
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
