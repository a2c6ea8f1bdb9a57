// Stand-in for Unity's UnityEngine objects and components (not Unity itself): only the members the game's
// scripts call. Engine.cs runs them as Unity's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool keptOnLoad;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Compares references only, so a destroyed object's Equals(null) is false in this stub,
		/// unlike Unity, whose Equals treats it as null as == does.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			// Unity only keeps root objects and warns for others; this stub climbs to the root and
			// marks it kept.
			Transform t = target is Component c ? c.transform : ((GameObject)target).transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.keptOnLoad = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned in this stub; Unity also accepts a component and
			// returns the clone's component.
			return Engine.Instantiate((GameObject)original, position, rotation);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.m_Type0) == null)
					AddComponent(required.m_Type0);
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>Calls the named method, private too, on each of this object's components.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
				Engine.Call(component, methodName, value);
		}

		/// <summary>Finds an object by name, or by a path from a root object ("Root/Child/Grandchild").</summary>
		public static GameObject Find(string name)
		{
			if (!name.Contains('/'))
				return Engine.objects.Find(o => o.name == name);
			string[] parts = name.Split('/', 2);
			GameObject root = Engine.objects.Find(o => o.transform.parent == null && o.name == parts[0]);
			Transform found = root == null ? null : root.transform.Find(parts[1]);
			return found == null ? null : found.gameObject;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		/// <summary>Turning a disabled behaviour back on calls its OnEnable again, as in Unity.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			// Setting false calls no OnDisable in this stub, unlike Unity.
			set
			{
				bool wasEnabled = isEnabled;
				isEnabled = value;
				if (value && !wasEnabled)
					Engine.Call(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));
		}
	}

	public class Coroutine
	{
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			// Only relinks the child here; Unity's parent setter keeps the world position and
			// changes the local values.
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		/// <summary>Finds a child by name, or a descendant by a path of names.</summary>
		public Transform Find(string n)
		{
			Transform found = this;
			foreach (string part in n.Split('/'))
			{
				found = found.children.Find(c => c.name == part);
				if (found == null)
					return null;
			}
			return found;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
