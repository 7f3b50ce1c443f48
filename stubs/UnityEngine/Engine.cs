// Stand-in for the Unity engine: objects, components and the frame loop, with the hooks that the
// host (the start, the tests) uses to run frames, press keys and click IMGUI buttons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the stand-in: it runs the frames of the loaded scene.</summary>
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static string clicked;
		internal static float step;
		/// <summary>What IMGUI drew in the last frame: windows, boxes and buttons.</summary>
		public static List<string> drawn = new List<string>();
		/// <summary>Called with the scene's name once a scene is loaded, for the host to build it.</summary>
		public static Action<string> sceneLoaded;

		/// <summary>The key counts as pressed down in the next frame.</summary>
		public static void Press(KeyCode key) { pressed.Add(key); }

		/// <summary>The IMGUI button with that texture's name is clicked in the next frame.</summary>
		public static void Click(string texture) { clicked = texture; }

		/// <summary>Runs one frame of that many seconds; true when it ended with a scene load.</summary>
		public static bool Frame(float seconds)
		{
			step = seconds;
			Time.time += Time.deltaTime;
			down = pressed;
			pressed = new HashSet<KeyCode>();
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (var b in Behaviours())
				b.Call("Update");
			foreach (var b in Behaviours())
				b.RunCoroutines();
			drawn.Clear();
			foreach (var b in Behaviours())
				b.Call("OnGUI");
			clicked = null;
			down.Clear();
			return Application.Swap();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
	}

	public class Object
	{
		public string name;

		public static Object FindObjectOfType(Type type)
		{
			return Engine.scene.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public int layer;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>Calls the method of that name on each behaviour, with the argument if it takes one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				b.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		List<(IEnumerator routine, float until)> routines = new List<(IEnumerator, float)>();

		/// <summary>Message methods are private, so they are found by name.</summary>
		MethodInfo Method(string name)
		{
			return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal void Call(string method, object value = null)
		{
			var m = Method(method);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		/// <summary>Runs the routine to its first yield, then on in later frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Resume(routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Method(methodName).Invoke(this, null));
		}

		void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}

		internal void RunCoroutines()
		{
			var due = routines.Where(r => Time.time >= r.until).ToList();
			routines.RemoveAll(due.Contains);
			foreach (var r in due)
				Resume(r.routine);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		/// <summary>Where the object faces; LookAt turns it.</summary>
		public Vector3 forward = new Vector3(0, 0, 1);

		public void LookAt(Transform target)
		{
			var to = target.position - position;
			if (to.magnitude > 0)
				forward = to * (1 / to.magnitude);
		}
	}
}
