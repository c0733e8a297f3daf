// Stand-in for Unity (UnityEngine): objects, components, transforms and scripts, with only the
// members that the game's scripts use. Not Unity's code; Engine.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static Object Instantiate(Object original) { return Engine.Copy((GameObject)original); }

		internal Object Clone() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool self = true, asset;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; internal set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Type t = Array.Find(types, x => typeof(Transform).IsAssignableFrom(x)) ?? typeof(Transform);
			transform = (Transform)Activator.CreateInstance(t);
			Attach(transform);
			Engine.scene.Add(this);
			foreach (Type c in types)
				if (c != t) Attach((Component)Activator.CreateInstance(c));
		}

		internal bool Active { get { return self && (transform.parentT == null || transform.parentT.gameObject.Active); } }

		public bool activeSelf { get { return self; } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = Active;
			self = value;
			Engine.Activation(this, was);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T));
			Attach(c);
			if (c is MonoBehaviour m && Active && !asset && !Engine.loading) Engine.Wake(m);
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is Camera cam && !asset) Camera.mainCam = cam;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
				found |= Engine.Call(m, methodName, value);
			if (!found) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal virtual void Cloned() { }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Vector3 right = new Vector3(1, 0, 0), up = new Vector3(0, 1, 0), forward = new Vector3(0, 0, 1);
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		// Like Unity, a new parent keeps the world position.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				bool was = gameObject.Active;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				Engine.Activation(gameObject, was);
			}
		}

		public void Translate(Vector3 v) { position = position + right * v.x + up * v.y + forward * v.z; }

		public void LookAt(Vector3 target)
		{
			Vector3 f = Vector3.Normalize(target - position);
			if (Vector3.Dot(f, f) == 0) return;
			Vector3 r = Vector3.Normalize(Vector3.Cross(new Vector3(0, 1, 0), f));
			if (Vector3.Dot(r, r) == 0) r = new Vector3(1, 0, 0);
			forward = f;
			right = r;
			up = Vector3.Cross(f, r);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started, on;
		internal List<Routine> routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { owner = this, body = routine };
			routines.Add(r);
			Engine.Advance(r);
		}

		public void StopAllCoroutines()
		{
			foreach (Routine r in routines) r.stopped = true;
			routines.Clear();
		}

		internal override void Cloned()
		{
			awoken = started = on = false;
			routines = new List<Routine>();
		}
	}

	internal class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal int frame;
		internal double until;
		internal bool stopped;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
