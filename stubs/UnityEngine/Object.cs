// Stand-in for Unity's object model (Object, GameObject, Component, Transform, MonoBehaviour):
// only the members that the game's scripts call, with Unity's null for destroyed objects.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool liveA = a, liveB = b;
			return liveA && liveB ? ReferenceEquals(a, b) : liveA == liveB;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && !this;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Runtime.Clone(original as GameObject, null) as T;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The rotation argument is dropped, and a non-GameObject original reaches Clone as
			// null; Unity applies the rotation and can clone a component along with its object.
			return Runtime.Clone(original as GameObject, position) as T;
		}

		public static void Destroy(Object o)
		{
			Runtime.doomed.Add(o);
		}

		public static void DestroyImmediate(Object o)
		{
			Runtime.Kill(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			foreach (GameObject g in Runtime.objects)
			{
				T found = g.activeInHierarchy ? g.GetComponent<T>() : null;
				if (found)
				{
					return found;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept, prefab;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = Attach(new Transform());
			Runtime.objects.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			if (!Runtime.building && activeInHierarchy && component is MonoBehaviour behaviour)
			{
				Runtime.Wake(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T found)
				{
					return found;
				}
			}
			return null;
		}

		public List<T> GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)c);
		}

		public void SetActive(bool value)
		{
			bool before = activeInHierarchy;
			active = value;
			if (!Runtime.building && before != activeInHierarchy)
			{
				Runtime.Activate(this, value);
			}
		}

		public bool CompareTag(string other)
		{
			return tag == other;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
			{
				Runtime.Send(b, methodName, value == null ? new object[0] : new[] { value });
			}
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only, whereas Unity's Find treats a name with '/' as a path
			// through the hierarchy.
			return Runtime.objects.Find(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag on no active object gives null here, and so does an undefined tag, for which
			// Unity throws.
			return Runtime.objects.Find(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string other)
		{
			return gameObject.CompareTag(other);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;

		public Vector3 position
		{
			// Position is the parent's position plus the local offset, ignoring any rotation or
			// scale, which Unity's Transform would apply.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, enabledNow, started;

		public void Invoke(string methodName, float time)
		{
			Runtime.invokes.Add(new Runtime.Pending { owner = this, method = methodName, time = Time.time + time });
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Runtime.Step(new Runtime.Routine { owner = this, body = routine });
		}

		// Unity stops by name only the coroutines that were started by name; the scripts start none that way.
		public void StopCoroutine(string methodName)
		{
		}

		public void StopAllCoroutines()
		{
			foreach (Runtime.Routine r in Runtime.routines.FindAll(r => r.owner == this))
			{
				r.stopped = true;
				Runtime.routines.Remove(r);
			}
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
