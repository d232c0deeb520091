// Stand-in for Unity's value types and static services (namespace UnityEngine): vectors, time, input,
// screen, random numbers, resources, application, debug log and immediate-mode GUI buttons.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (); } }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion (); } }
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3 (x, y, z) }; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow { get { return new Color (1, 1, 0); } }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	/// <summary>The mouse, standing in for touches; the host sets fire1 (held) and mousePosition.</summary>
	public static class Input
	{
		public static bool fire1;
		static bool fire1LastFrame;
		public static Vector3 mousePosition;

		public static bool GetButton (string button) { return button == "Fire1" && fire1; }
		public static bool GetButtonDown (string button) { return GetButton (button) && !fire1LastFrame; }
		public static bool GetButtonUp (string button) { return button == "Fire1" && !fire1 && fire1LastFrame; }
		internal static void EndFrame () { fire1LastFrame = fire1; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 by 1280 here, while Unity reports the actual display size.
		/// </summary>
		public static int width = 720, height = 1280;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static void InitState (int seed) { random = new System.Random (seed); }
		// The int form excludes its upper bound, the float form includes it.
		public static int Range (int min, int max) { return max <= min ? min : random.Next (min, max); }
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public static class Mathf
	{
		public static float Round (float f) { return (float)Math.Round (f); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
	}

	/// <summary>Prefabs the host registers, and the files of a Resources folder beside the program:
	/// a .wav file loads as a (silent) AudioClip, any other as a TextAsset.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static void Register (string path, GameObject prefab)
		{
			prefab.asset = true;
			assets [path] = prefab;
		}

		public static Object Load (string path)
		{
			if (assets.TryGetValue (path, out Object asset)) return asset;
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			string file = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault () : null;
			if (file == null) return null;
			if (file.EndsWith (".wav")) return new AudioClip { name = Path.GetFileName (path) };
			return new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (file) };
		}
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "runner");
		/// <summary>
		/// Only logs here, unlike Unity, which opens the address.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>Immediate-mode buttons: the host sets click to a button's text, and that button answers true once.</summary>
	public static class GUI
	{
		public static string click;

		public static bool Button (Rect position, string text)
		{
			if (click != text) return false;
			click = null;
			return true;
		}
	}
}
