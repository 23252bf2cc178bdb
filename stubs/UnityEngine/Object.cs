// Stand-in for the Unity engine (the host, not rebuilt): objects, components and the transform
// hierarchy, with only the members that src/, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name;

		public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

		/// <summary>
		/// Only GameObjects can be cloned here; any other Object fails the cast, while Unity's
		/// Instantiate also accepts components and assets.
		/// </summary>
		public static Object Instantiate(Object original) => Clone((GameObject)original, null, original.name + "(Clone)");

		static GameObject Clone(GameObject source, Transform parent, string name)
		{
			var go = new GameObject(name) { tag = source.tag, layer = source.layer };
			go.SetActive(source.activeSelf);
			foreach (var c in source.components.Skip(1))
				go.components.Add(c.CloneTo(go));
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (var child in source.transform.children.ToArray())
				Clone(child.gameObject, go.transform, child.gameObject.name);
			return go;
		}

		/// <summary>
		/// Takes effect at once, removing the object from every later lookup in the same frame;
		/// Unity destroys only after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is Component c)
				c.gameObject.components.Remove(c);
			if (obj is not GameObject go)
				return;
			foreach (var child in go.transform.children.ToArray())
				Destroy(child.gameObject);
			foreach (var component in go.components)
				component.destroyed = true;
			go.transform.parent = null;
			Engine.objects.Remove(go);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.Live().Where(type.IsInstanceOfType).ToArray();
			var result = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public AudioSource audio => GetComponent<AudioSource>();
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Unlike Unity, activating or deactivating calls no OnEnable or OnDisable on the
		/// components.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Exists(required.type.IsInstanceOfType))
					AddComponent(required.type);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var c in components.ToArray())
				received |= Engine.Call(c, methodName, value);
			if (!received)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public Component[] GetComponentsInChildren(Type type)
		{
			var found = gameObject.components.Where(type.IsInstanceOfType).ToList();
			foreach (var child in transform.children)
				found.AddRange(child.GetComponentsInChildren(type));
			return found.ToArray();
		}

		internal Component CloneTo(GameObject go)
		{
			// A shallow copy: fields that point at objects in the source's hierarchy still point
			// there, whereas Unity's Instantiate points them at the matching copies.
			var c = (Component)MemberwiseClone();
			c.gameObject = go;
			c.awake = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Toggling enabled calls no OnEnable or OnDisable here, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(this, methodName).Invoke(this, null));

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Routine { owner = this, body = routine };
			if (r.Next())
				Engine.routines.Add(r);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (repeatRate <= 0)
				throw new ArgumentException("Invoke repeat rate has to be larger than 0");
			StartCoroutine(Repeat(methodName, time, repeatRate));
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true) {
				Engine.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => _parent;
			set {
				var p = position;
				var r = rotation;
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}

		public Quaternion rotation {
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
	}
}
