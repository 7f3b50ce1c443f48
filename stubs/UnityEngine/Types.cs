// Stand-in for the Unity engine: the values, services and component types that src/ uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var to = target - current;
			var distance = to.magnitude;
			return distance <= maxDistanceDelta ? target : current + to * (maxDistanceDelta / distance);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1920 by 1080 in this stub, whereas Unity reports the real display
		/// size.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>Scaled time since the start: the sum of the frames' deltaTime.</summary>
		public static float time;
		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	public static class Application
	{
		static readonly string[] scenes = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "scenes.txt"));
		static string next;
		public static int loadedLevel { get; private set; } = -1;
		public static string loadedLevelName { get; private set; }
		/// <summary>The last address that OpenURL was given.</summary>
		public static string openedURL { get; private set; }

		/// <summary>The scene is swapped at the end of the frame.</summary>
		public static void LoadLevel(string name) { next = name; }

		public static void LoadLevel(int index) { next = scenes[index]; }

		/// <summary>
		/// This stub only records and prints the address, whereas Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("open " + url);
		}

		/// <summary>Drops the old scene's objects, with their coroutines, and has the host build the new one.</summary>
		internal static bool Swap()
		{
			if (next == null)
				return false;
			loadedLevelName = next;
			loadedLevel = Array.IndexOf(scenes, next);
			next = null;
			Engine.scene.Clear();
			Engine.sceneLoaded?.Invoke(loadedLevelName);
			return true;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory in this stub, whereas Unity's PlayerPrefs are saved to disk
		/// and kept between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) { ints[key] = value; }

		public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
	}

	public static class Resources
	{
		/// <summary>A texture named after the placeholder file in Resources/, or null.</summary>
		public static Object Load(string path)
		{
			var files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
			return files.Any() ? new Texture { name = path } : null;
		}
	}

	public class Texture : Object { }

	public class GUISkin : Object { }

	public class GUIText : Behaviour { }

	public class Canvas : Behaviour { }

	public class Collider : Component { }

	public class WheelCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip last played.</summary>
		public string playing;

		public void Play(string animation) { playing = animation; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;

		/// <summary>Draws the window's contents at once.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Engine.drawn.Add(string.Format(CultureInfo.InvariantCulture, "window \"{0}\" at {1},{2} {3}x{4}", text, clientRect.x, clientRect.y, clientRect.width, clientRect.height));
			func(id);
			return clientRect;
		}
	}

	public static class GUILayout
	{
		/// <summary>
		/// These do nothing in this stub, whereas Unity lays out the controls between them in a
		/// row.
		/// </summary>
		public static void BeginHorizontal() { }

		public static void EndHorizontal() { }

		public static void Box(Texture image) { Engine.drawn.Add("box " + image?.name); }

		/// <summary>True when the host clicked the button with this texture's name.</summary>
		public static bool Button(Texture image)
		{
			Engine.drawn.Add("button " + image?.name);
			if (image == null || image.name != Engine.clicked)
				return false;
			Engine.clicked = null;
			return true;
		}
	}
}
