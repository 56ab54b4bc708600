// Stand-in for Unity's value types and static services: vectors, colours, maths, random, time, screen, input, physics, layers and the debug log.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Quaternion {
		/// <summary>
		/// Unlike Unity, whose identity is (0, 0, 0, 1), this stub's identity is the all-zero
		/// default struct.
		/// </summary>
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>An int from min up to max, max left out.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// Unity's float Range can return max itself, while this stub, through NextDouble, stays
		/// below max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	/// <summary>The host advances time; deltaTime and time are scaled by timeScale.</summary>
	public static class Time {
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 1080;
		public static int height = 1920;
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The touches that the host gives for one frame.</summary>
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
	}

	/// <summary>The stand-in has no colliders, so a ray hits nothing.</summary>
	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public struct LayerMask {
		public int value { get; set; }

		/// <summary>Unity's built-in layer names; the host fills the user layers from 8 on.</summary>
		public static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(layerNames, layerName); }
	}

	public static class Debug {
		/// <summary>
		/// This stub adds each message as text to Engine.Log, which the host prints, instead of
		/// writing to Unity's console.
		/// </summary>
		public static void Log(object message) { Engine.Log.Add("" + message); }
	}

	public enum SystemLanguage { English, Chinese, ChineseSimplified, ChineseTraditional, Japanese }

	public enum RuntimePlatform { Android, OSXEditor }
}
