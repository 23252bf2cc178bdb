// Stand-in for the Unity engine (the host, not rebuilt): the frame loop that calls the scripts'
// messages, coroutines, time, input, GUI buttons, saved settings, resources and level loading.
// Engine is the host's side, which the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string click;
		internal static int frames;
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		// The labels of the GUI buttons shown in the last frame.
		public static List<string> Buttons { get; } = new List<string>();

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void Click(string label) => click = label;
		public static void AddResource(string path, Object asset) => resources[path] = asset;

		public static void Reset()
		{
			objects.ToList().ForEach(Object.Destroy);
			routines.Clear();
			resources.Clear();
			axes.Clear();
			touching.Clear();
			PlayerPrefs.values.Clear();
			click = Application.loadedLevelName = null;
			Time.timeScale = 1;
		}

		public static void Frame(float seconds)
		{
			frames++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			// Awake and OnEnable of a new component wait for the next Frame here, whereas Unity
			// calls them as soon as an active object gets the component or is instantiated.
			foreach (var c in Live().Where(c => !c.awake)) {
				c.awake = true;
				Call(c, "Awake");
				Call(c, "OnEnable");
			}
			foreach (var c in Live().Where(c => !c.started)) {
				c.started = true;
				Call(c, "Start");
			}
			foreach (var c in Live())
				Call(c, "Update");
			foreach (var r in routines.ToArray())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy || r.Due() && !r.Next())
					routines.Remove(r);
			Contacts();
			foreach (var animator in Live().OfType<Animator>())
				Send(animator, "OnAnimatorIK", 0);
			Buttons.Clear();
			foreach (var c in Live())
				Call(c, "OnGUI");
			click = null;
		}

		// Enabled components of the objects active in the hierarchy.
		internal static List<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
			.Where(c => c is not Behaviour b || b.enabled).ToList();

		static void Contacts()
		{
			var boxes = Live().OfType<BoxCollider>().Where(c => c.enabled).ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					var (a, b) = (boxes[i], boxes[j]);
					// Enter messages go to any pair of enabled, overlapping boxes, with or without
					// a Rigidbody; Unity sends them only when a Rigidbody is part of the contact.
					if (a.gameObject == b.gameObject || !a.Overlaps(b) || !now.Add((a, b)) || touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
					} else {
						Send(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Send(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			touching = now;
		}

		static void Send(Component to, string methodName, object value)
		{
			foreach (var c in to.gameObject.components.ToArray())
				if (c is not Behaviour b || b.enabled)
					Call(c, methodName, value);
		}

		internal static MethodInfo Method(object target, string methodName) =>
			target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		// Calls a message by name, whatever its access; false when the target has no such method.
		internal static bool Call(object target, string methodName, object value = null)
		{
			var m = Method(target, methodName);
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return m != null;
		}
	}

	class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		float wait;
		int frame;

		internal bool Due() => frame != Engine.frames && (wait -= Time.deltaTime) <= 0;

		internal bool Next()
		{
			frame = Engine.frames;
			if (!body.MoveNext())
				return false;
			wait = body.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius) => Debug.Log("Gizmos: wire sphere " + center + " radius " + radius + " " + color);
	}

	public static class Input
	{
		public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var value) ? value : 0;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? value : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.resources.TryGetValue(path, out var asset) ? asset : null;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Only logs and records the name: no object is unloaded or created, unlike Unity, which
		/// replaces the scene with the named one.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			loadedLevelName = name;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text) { }

		public static bool Button(string text)
		{
			Engine.Buttons.Add(text);
			if (text != Engine.click)
				return false;
			Engine.click = null;
			return true;
		}
	}

	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type requiredComponent) => type = requiredComponent;
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	// BikeGarage.cs imports this namespace and uses nothing of it.
	static class SceneManager { }
}
