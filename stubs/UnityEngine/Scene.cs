/*
 * Stand-in for the game engine (not the engine itself): the scene, the frame loop that a host
 * drives, and the host hooks (prefab templates, data path, level loading, quit, key presses).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	public static class Application
	{
		/// <summary>
		/// This defaults to the relative path "Assets" and can be set. In the editor, Unity's
		/// dataPath is read-only and gives the absolute path of the project's Assets folder.
		/// </summary>
		public static string dataPath { get; set; } = "Assets";
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void Quit() { Host.quitRequested = true; }
	}

	/// <summary>
	/// The members number from zero in the order listed, so their integer values differ from
	/// Unity's KeyCode. Unity's values follow character codes, such as 32 for Space and 97 for A.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	/// <summary>
	/// The host's side of the stand-in: it builds scenes, marks prefab templates and steps frames.
	/// </summary>
	public static class Host
	{
		internal static bool building;
		internal static string pendingLevel;
		internal static bool quitRequested;

		/// <summary>Called by Application.LoadLevel, after every object was destroyed, to build that scene.</summary>
		public static Action<string> SceneLoader;
		/// <summary>Called whenever a TextMesh's text changes.</summary>
		public static Action<TextMesh> TextChanged;

		public static bool QuitRequested { get { return quitRequested; } }

		/// <summary>Builds a scene: Awake waits for the first frame, when every object exists.</summary>
		public static void Build(Action build)
		{
			building = true;
			try { build(); }
			finally { building = false; }
		}

		/// <summary>Makes an object and its children a prefab template: never found, updated or hit.</summary>
		public static GameObject MarkPrefab(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.isAsset = true;
			return go;
		}

		/// <summary>The key reads as down during the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.next.Add(key); }

		/// <summary>Destroys every object and resets time and the random numbers, for a fresh start.</summary>
		public static void Reset()
		{
			Scene.Clear();
			Time.time = 0f;
			Time.timeScale = 1f;
			quitRequested = false;
			pendingLevel = null;
			Input.next.Clear();
			Input.down.Clear();
			Random.seed = 0;
		}

		/// <summary>Destroys every object and builds the named scene with the registered loader.</summary>
		public static void LoadLevel(string name)
		{
			Scene.Clear();
			Build(() => SceneLoader?.Invoke(name));
		}

		internal static void Report(Exception e, Object target, string method)
		{
			// the engine logs a script's exception and goes on with the frame
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " (" + target.GetType().Name + "." + method + " on " + target.name + ")" + Environment.NewLine + e.StackTrace);
		}

		/// <summary>Runs frames for the given seconds of fixed steps.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
			for (int i = 0; i < frames && !quitRequested; i++) Step();
		}

		/// <summary>One frame: one fixed step of scaled time.</summary>
		public static void Step()
		{
			Input.down.Clear();
			Input.down.UnionWith(Input.next);
			Input.next.Clear();

			Scene.Wake(Scene.Live().SelectMany(g => g.components).Where(c => !c.awoken).ToArray());
			foreach (MonoBehaviour m in Scene.Behaviours().Where(b => !b.started).ToArray())
				if (!m.started && m.enabled && m.gameObject.live)
				{
					m.started = true;
					Messages.Call(m, "Start", null);
				}

			// Every frame here runs exactly one FixedUpdate and physics step and one Update, all
			// with the same scaled delta. Unity runs as many fixed steps as elapsed time needs,
			// which can be zero or several per frame, and measures Update's deltaTime from the
			// clock.
			float dt = Time.fixedDeltaTime * Time.timeScale;
			Time.deltaTime = dt;
			Time.time += dt;
			if (Time.timeScale > 0f)
			{
				Scene.Broadcast("FixedUpdate");
				Physics.Step(dt);
			}
			Scene.RunInvokes();
			Scene.Broadcast("Update");
			Scene.Broadcast("LateUpdate");
			foreach (Camera cam in Scene.FindComponents(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray())
				foreach (MonoBehaviour m in cam.gameObject.GetComponents<MonoBehaviour>())
					if (m.enabled && m.started) Messages.Call(m, "OnPreCull", null);
			Scene.RunDestroys();

			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}
	}

	/// <summary>Every object there is, the pending invokes and destroys.</summary>
	internal static class Scene
	{
		internal struct PendingInvoke { public MonoBehaviour target; public string method; public float due; public long order; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static long invokeCount;

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.live).ToArray(); }
		internal static IEnumerable<MonoBehaviour> Behaviours() { return Live().SelectMany(g => g.components).OfType<MonoBehaviour>(); }
		internal static IEnumerable<Component> FindComponents(Type type)
		{
			return Live().SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		internal static void Clear()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			Physics.contacts.Clear();
		}

		/// <summary>Awake, then OnEnable, for components whose object is live.</summary>
		internal static void Wake(IEnumerable<Component> components)
		{
			var list = components.Where(c => !c.awoken && !c.destroyed && c.gameObject.live).ToList();
			foreach (Component c in list) c.awoken = true;
			// All Awake calls in the batch run before any OnEnable. Unity calls each script's
			// OnEnable right after that script's own Awake, before the next script's Awake.
			foreach (MonoBehaviour m in list.OfType<MonoBehaviour>()) Messages.Call(m, "Awake", null);
			foreach (MonoBehaviour m in list.OfType<MonoBehaviour>()) if (m.enabled) Messages.Call(m, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool wasLive)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
				LiveChanged(t.gameObject, t.gameObject == go ? wasLive : wasLive && t.gameObject.activeSelf);
		}
		internal static void LiveChanged(GameObject go, bool wasLive)
		{
			if (go.live == wasLive) return;
			if (go.live)
			{
				var awake = go.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.enabled).ToArray();
				if (!Host.building) Wake(go.components);
				foreach (MonoBehaviour m in awake) Messages.Call(m, "OnEnable", null);
			}
			else
				foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.enabled).ToArray())
					Messages.Call(m, "OnDisable", null);
		}

		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour m in Behaviours().ToArray())
				if (m.started && m.enabled && !m.destroyed && m.gameObject.live && Messages.Has(m, message))
					Messages.Call(m, message, null);
		}

		internal static void RunInvokes()
		{
			var due = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ThenBy(i => i.order).ToList();
			foreach (PendingInvoke i in due)
			{
				if (!invokes.Remove(i)) continue;
				if (i.target.destroyed) continue;
				if (!i.target.gameObject.live) { invokes.Add(i); continue; }
				Messages.Call(i.target, i.method, null);
			}
			invokes.RemoveAll(i => i.target.destroyed);
		}

		internal static void RunDestroys()
		{
			var due = destroyQueue.Where(d => d.Value <= Time.time).ToList();
			destroyQueue.RemoveAll(d => d.Value <= Time.time);
			foreach (var d in due) DestroyNow(d.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool wasLive = go.live;
				foreach (Component c in go.components.ToArray()) Destroying(c, wasLive);
				go.transform.SetParentKeepLocal(null);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c && !(obj is Transform))
			{
				Destroying(c, c.gameObject.live);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void Destroying(Component c, bool wasLive)
		{
			if (c is MonoBehaviour m && m.awoken && wasLive)
			{
				if (m.enabled) Messages.Call(m, "OnDisable", null);
				Messages.Call(m, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		/// <summary>Clones a game object's whole hierarchy (or a component's) into the scene.</summary>
		internal static Object Clone(Object original, Action<Transform> place)
		{
			if (original is GameObject || original is Component)
			{
				GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
				var map = new Dictionary<Object, Object>();
				var pairs = new List<KeyValuePair<Component, Component>>();
				bool wasBuilding = Host.building;
				Host.building = true;
				GameObject copy;
				try
				{
					copy = CloneObject(source, map, pairs, null);
					copy.name = source.name + "(Clone)";
					foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
					copy.transform.localPosition = source.transform.position;
					copy.transform.localRotation = source.transform.rotation;
					copy.transform.localScale = source.transform.localScale;
					place?.Invoke(copy.transform);
				}
				finally { Host.building = wasBuilding; }
				if (!Host.building) Wake(copy.GetComponentsInChildren<Component>(true));
				return map[original];
			}
			throw new ArgumentException("The object to instantiate is not a GameObject or a Component.");
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs, Transform parent)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.SetActive(source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParentKeepLocal(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.transform.children.ToArray()) CloneObject(child.gameObject, map, pairs, go.transform);
			return go;
		}

		/// <summary>
		/// Copies the fields that the engine keeps: all of its own components' state, and of a
		/// script's the public or [SerializeField] fields; private script state starts afresh.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Component).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetCustomAttribute<NonSerializedAttribute>() != null)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			to.OnCloned();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					if (copy.GetValue(i) is Object) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// Other values are shared with the original rather than copied, including lists and
			// instances of serializable classes. Unity's Instantiate gives the clone its own
			// copies of serialized lists and class instances.
			return value;
		}
	}
}
