// Stand-in for Unity's player (not Unity itself): the scene registry, the frame loop, coroutines, message
// calls and key releases that Unity's engine does for the game's scripts. The example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Runs the game's scripts without Unity's player. Scenes and prefabs are registered as builder
	/// callbacks. LoadScene builds a scene and wakes its components (Awake, then OnEnable) only
	/// after every object in it exists. Each Frame starts new components, runs as many fixed steps
	/// as the elapsed time needs, calls Update, and then resumes coroutines according to what they
	/// yielded. Message methods, private ones included, are found by reflection and cached per type
	/// and name.
	/// </summary>
	public static class Engine
	{
		const float FixedDeltaTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string activeScene = "";
		internal static float deltaTime;
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<Component> started = new HashSet<Component>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<KeyCode> keysReleased = new HashSet<KeyCode>();
		static List<Component> sceneBeingBuilt;
		static bool buildingPrefab;
		static bool inFrame;
		static string sceneToLoad;
		static double time;
		static double fixedTime;
		static int frameCount;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
		}

		/// <summary>Registers how a scene is built: its objects, components and inspector values, as its scene file holds them.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Registers how a prefab is built, for Resources.Load.</summary>
		public static void RegisterPrefab(string name, Func<GameObject> build) { prefabBuilders[name] = build; }

		public static void LoadScene(string name)
		{
			if (inFrame)
			{
				sceneToLoad = name;
				return;
			}
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null && !o.keptOnLoad)
					Destroy(o);
			activeScene = name;
			sceneBeingBuilt = new List<Component>();
			try { scenes[name](); }
			finally
			{
				List<Component> built = sceneBeingBuilt;
				sceneBeingBuilt = null;
				built.ForEach(Wake);
			}
		}

		/// <summary>A fresh start: every object, coroutine and pressed key gone, time and frame rate back to Unity's defaults.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null)
					Destroy(o);
			routines.Clear();
			started.Clear();
			keysReleased.Clear();
			keysUp.Clear();
			sceneToLoad = null;
			activeScene = "";
			time = fixedTime = 0;
			Application.targetFrameRate = -1;
		}

		/// <summary>Releases a key: Input.GetKeyUp reports it during the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { keysReleased.Add(key); }

		/// <summary>Runs frames until the given number of seconds have passed.</summary>
		public static void Run(float seconds)
		{
			double end = time + seconds - 1e-6;
			while (time < end)
				Frame();
		}

		/// <summary>One frame: Start for new components, the fixed steps its time needs, Update, then coroutines.</summary>
		public static void Frame()
		{
			inFrame = true;
			try
			{
				frameCount++;
				// Each frame advances a fixed 1/targetFrameRate seconds, or 1/60 when the rate is
				// unset or -1, rather than the measured time Unity uses. Run(1) is therefore
				// exactly 60 frames: after 59 frames the time is about 0.983, just short of the
				// end.
				deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
				time += deltaTime;
				keysUp.Clear();
				keysUp.UnionWith(keysReleased);
				keysReleased.Clear();
				foreach (Component c in Live())
					if (started.Add(c))
						Call(c, "Start");
				while (fixedTime + FixedDeltaTime <= time + 1e-6)
					FixedStep();
				foreach (Component c in Live())
					if (started.Contains(c))
						Call(c, "Update");
				Resume(false);
			}
			finally { inFrame = false; }
			if (sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
		}

		/// <summary>One physics step: FixedUpdate, then the coroutines waiting for it. Trigger contacts sent after it are read by the next one.</summary>
		public static void FixedStep()
		{
			fixedTime += FixedDeltaTime;
			foreach (Component c in Live())
				if (started.Contains(c))
					Call(c, "FixedUpdate");
			Resume(true);
		}

		static Component[] Live()
		{
			return objects.SelectMany(o => o.components).Where(c => c is Behaviour b && b.enabled).ToArray();
		}

		internal static void Register(GameObject o)
		{
			if (!buildingPrefab)
				objects.Add(o);
		}

		internal static void Added(Component c)
		{
			if (buildingPrefab)
				return;
			if (sceneBeingBuilt != null)
				sceneBeingBuilt.Add(c);
			else
				Wake(c);
		}

		static void Wake(Component c)
		{
			Deserialize(c, 0);
			Call(c, "Awake");
			if (!(c is Behaviour b) || b.enabled)
				Call(c, "OnEnable");
		}

		/// <summary>
		/// Leaves public fields as Unity's serializer does: null strings empty, null lists and arrays empty, null
		/// fields of [System.Serializable] classes new instances, inside those too; [System.NonSerialized] ones alone.
		/// </summary>
		static void Deserialize(object target, int depth)
		{
			if (depth > 10)
				return;
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (f.IsNotSerialized || f.IsInitOnly || typeof(Object).IsAssignableFrom(t))
					continue;
				object value = f.GetValue(target);
				bool list = t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
				bool data = !list && t.IsClass && t != typeof(string) && (t.Attributes & TypeAttributes.Serializable) != 0;
				if (value == null)
				{
					if (t == typeof(string))
						value = "";
					else if (t.IsArray)
						value = Array.CreateInstance(t.GetElementType(), 0);
					else if (list || data)
						value = Activator.CreateInstance(t);
					else
						continue;
					f.SetValue(target, value);
				}
				if (data)
					Deserialize(value, depth + 1);
				else if (list)
					foreach (object item in (IList)value)
						if (item != null && item.GetType().IsClass && !(item is Object) && !(item is string))
							Deserialize(item, depth + 1);
			}
		}

		internal static GameObject LoadPrefab(string name)
		{
			if (!prefabs.ContainsKey(name))
			{
				buildingPrefab = true;
				try { prefabs[name] = prefabBuilders[name](); }
				finally { buildingPrefab = false; }
			}
			return prefabs[name];
		}

		/// <summary>Copies an object with its children and components; references inside the copy point into the copy.</summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			List<Component> added = new List<Component>();
			GameObject copy = Copy(original, null, copies, added);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (Component c in added)
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object inCopy))
							f.SetValue(c, inCopy);
			added.ForEach(Wake);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies, List<Component> added)
		{
			GameObject copy = new GameObject(original.name);
			copy.layer = original.layer;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component c in original.components)
			{
				if (c is Transform)
					continue;
				Component componentCopy = (Component)c.Copy();
				componentCopy.gameObject = copy;
				copy.components.Add(componentCopy);
				copies[c] = componentCopy;
				added.Add(componentCopy);
			}
			foreach (Transform child in original.transform)
				Copy(child.gameObject, copy.transform, copies, added);
			return copy;
		}

		/// <summary>
		/// Unlike Unity, which delays destruction until after the current update loop, this marks
		/// the target destroyed and removes it immediately, together with its children.
		/// </summary>
		internal static void Destroy(Object target)
		{
			target.destroyed = true;
			if (target is Component c)
			{
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject o = (GameObject)target;
			foreach (Transform child in o.transform)
				Destroy(child.gameObject);
			o.components.ForEach(component => component.destroyed = true);
			o.transform.parent = null;
			objects.Remove(o);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(type, name)] = method;
			}
			return method;
		}

		/// <summary>Calls a message method as Unity does (private too); one that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call(Component c, string name, object value = null)
		{
			MethodInfo method = c ? FindMethod(c.GetType(), name) : null;
			if (method == null)
				return;
			object result;
			try { result = method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine)
				StartCoroutine((MonoBehaviour)c, routine);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if (Advance(routine))
				routines.Add(routine);
			return new Coroutine();
		}

		static bool Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
				return false;
			routine.frame = frameCount;
			if (routine.body.Current is WaitForSeconds wait)
				routine.until = time + wait.seconds;
			return true;
		}

		static void Resume(bool fixedStep)
		{
			foreach (Routine routine in routines.ToArray())
			{
				object wait = routine.body.Current;
				bool ready = fixedStep ? wait is WaitForFixedUpdate
					: !(wait is WaitForFixedUpdate) && routine.frame < frameCount && (!(wait is WaitForSeconds) || time >= routine.until - 1e-6);
				if (!routine.owner)
					routines.Remove(routine);
				else if (ready && !Advance(routine))
					routines.Remove(routine);
			}
		}
	}
}
