// Stand-in for the Unity engine's player loop: scenes, frames, messages, coroutines, triggers and Instantiate.
// Driven by the host (host/) and the tests; the game never calls it directly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static List<Action> nextFrame = new List<Action>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static bool building;
		static int placeholderSlot;

		/// <summary>Builds a scene's objects and scripts: the host's scene table.</summary>
		public static Action<int> sceneBuilder;
		public static int scene { get; private set; } = -1;
		public static string sceneName { get; set; } = "";
		internal static int pendingScene = -1;
		public static bool quit { get; internal set; }
		public static TextWriter output = Console.Out;
		public static readonly List<string> openedUrls = new List<string>();
		/// <summary>Exceptions thrown by the game's scripts: logged, and the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		public static void Print(string line) { output.WriteLine(line); }

		/// <summary>The live objects, for the host's screen and the tests.</summary>
		public static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed).ToList(); }

		/// <summary>Runs an action at the start of the next frame (the services answer so).</summary>
		public static void NextFrame(Action action) { nextFrame.Add(action); }

		/// <summary>Everything back to a new run: no objects, empty prefs, time zero.</summary>
		public static void Reset(string prefsFile = null)
		{
			// torn down as on quitting, so that scripts let go of the static events they joined
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.destroyed).ToList()) Destroy(o);
			foreach (GameObject o in objects.ToList()) o.destroyed = true;
			objects.Clear(); scripts.Clear(); coroutines.Clear(); pendingAwake.Clear(); nextFrame.Clear(); touching.Clear();
			openedUrls.Clear(); errors.Clear();
			scene = -1; pendingScene = -1; quit = false;
			Time.time = 0; Time.frameCount = 0; Time.timeScale = 1;
			Input.down = Input.held = Input.up = false; Input.keysDown.Clear();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			PlayerPrefs.Load(prefsFile);
		}

		public static void LoadScene(int index)
		{
			pendingScene = -1;
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keepOnLoad && !o.destroyed).ToList()) Destroy(o);
			objects.RemoveAll(o => o.destroyed);
			scene = index;
			placeholderSlot = 0;
			touching.Clear();
			building = true;
			try { sceneBuilder(index); }
			finally { building = false; }
			foreach (MonoBehaviour m in pendingAwake.ToList()) Wake(m);
			pendingAwake.Clear();
		}

		// ---- input, fed by the host

		public static void Press(Vector3 screenPosition)
		{
			Input.mousePosition = screenPosition;
			Input.down = Input.held = true;
		}
		public static void Release() { Input.held = false; Input.up = true; }
		public static void Key(KeyCode key) { Input.keysDown.Add(key); }

		// ---- the frame

		public static void Step()
		{
			Time.time += Time.deltaTime;
			Time.frameCount++;
			var due = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action a in due) Guard("service answer", a);

			foreach (MonoBehaviour m in scripts.ToList())
				if (!m.started && m.awoken && Runs(m)) { m.started = true; Send(m, "Start"); }
			foreach (MonoBehaviour m in scripts.ToList())
				if (m.started && Runs(m)) Send(m, "Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.destroyed) { coroutines.Remove(c); continue; }
				bool more = false;
				// Each coroutine is stepped once a frame whatever it yields, so a WaitForSeconds
				// resumes on the next frame here, unlike Unity, which waits out the time.
				Guard(c.owner.GetType().Name + " coroutine", () => more = c.routine.MoveNext());
				if (!more) coroutines.Remove(c);
			}
			CheckTriggers();
			objects.RemoveAll(o => o.destroyed);
			scripts.RemoveAll(m => m.destroyed);
			Input.down = Input.up = false;
			Input.keysDown.Clear();
			if (pendingScene >= 0) LoadScene(pendingScene);
		}

		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

		static void CheckTriggers()
		{
			// only pairs where a script could hear of it: pools of objects waiting on one spot need not be compared
			var live = objects.Where(o => !o.destroyed && o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled)
				.Select(c => (c, b: c.bounds, hears: c.gameObject.components.OfType<MonoBehaviour>().Any(m => Find(m.GetType(), "OnTriggerEnter") != null)))
				.OrderBy(p => p.b.min.x).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count && live[j].b.min.x <= live[i].b.max.x; j++)
				{
					// Overlap is judged by bounding boxes alone, with no Rigidbody required, and
					// only OnTriggerEnter is sent, unlike Unity, which needs a Rigidbody on one
					// side, tests the collider shapes and also sends OnTriggerStay and
					// OnTriggerExit.
					if (!live[i].hears && !live[j].hears) continue;
					if (live[i].c.gameObject == live[j].c.gameObject || !live[i].b.Intersects(live[j].b)) continue;
					var a = live[i].c; var b = live[j].c;
					var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
					now.Add(key);
					if (touching.Contains(key)) continue;
					foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (Runs(m)) Send(m, "OnTriggerEnter", b);
					foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (Runs(m)) Send(m, "OnTriggerEnter", a);
				}
			touching = now;
		}

		// ---- messages

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Find(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				m = k.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(t, name)] = m;
		}

		/// <summary>Calls a script's message method, if it has one, by name.</summary>
		public static void Send(MonoBehaviour m, string message, object argument = null)
		{
			MethodInfo method = Find(m.GetType(), message);
			if (method == null) return;
			object[] args = method.GetParameters().Length == 1 ? new[] { argument } : null;
			Guard(m.GetType().Name + "." + message, () =>
			{
				object r = method.Invoke(m, args);
				if (r is IEnumerator e) m.StartCoroutine(e);
			});
		}

		/// <summary>Sends a message to every live script (e.g. OnApplicationPause).</summary>
		public static void Broadcast(string message, object argument = null)
		{
			foreach (MonoBehaviour m in scripts.ToList()) if (Runs(m)) Send(m, message, argument);
		}

		static void Guard(string where, Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
				errors.Add(e);
				Print("EXCEPTION in " + where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (m.awoken || m.destroyed || !m.gameObject.activeInHierarchy) return;
			m.awoken = true;
			Send(m, "Awake");
			if (m.enabled) Send(m, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				if (t != go.transform && !t.gameObject.activeSelf) continue;
				foreach (MonoBehaviour m in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (active && !m.awoken) Wake(m);
					else if (m.enabled && m.awoken) Send(m, active ? "OnEnable" : "OnDisable");
				}
			}
		}

		// ---- objects

		internal static Type ConcreteType(Type t)
		{
			// Unity cannot add the abstract Renderer or Collider as components; here they become
			// MeshRenderer and BoxCollider.
			if (t == typeof(Renderer)) return typeof(MeshRenderer);
			if (t == typeof(Collider)) return typeof(BoxCollider);
			return t;
		}

		internal static Component AddComponent(GameObject go, Type type, bool fill = true)
		{
			if (type == typeof(Transform)) return go.transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (c is MonoBehaviour m)
			{
				scripts.Add(m);
				if (fill) FillPlaceholders(m);
				if (building) pendingAwake.Add(m);
				else if (fill) Wake(m);
			}
			return c;
		}

		internal static void Destroy(Object obj)
		{
			// Destruction here is immediate: OnDisable and OnDestroy run and the object is marked
			// destroyed before the call returns, whereas Unity's Object.Destroy waits until the
			// end of the current frame.
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is Transform t) obj = t.gameObject;
			if (obj is GameObject go)
			{
				foreach (Transform d in go.transform.SelfAndDescendants().Reverse().ToList())
				{
					foreach (MonoBehaviour m in d.gameObject.components.OfType<MonoBehaviour>().ToList())
					{
						if (m.awoken && m.enabled && d.gameObject.activeInHierarchy) Send(m, "OnDisable");
						if (m.awoken) Send(m, "OnDestroy");
						m.destroyed = true;
					}
					foreach (Component c in d.gameObject.components) c.destroyed = true;
					d.gameObject.destroyed = true;
				}
				go.transform.SetParent(null, false);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour m && m.awoken)
				{
					if (m.enabled && m.gameObject.activeInHierarchy) Send(m, "OnDisable");
					Send(m, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// ---- placeholders for the scene's unassigned serialized fields

		internal static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
					if (!f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
						yield return f;
		}

		static bool Placeable(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject) || typeof(Material).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t);
		}

		static void FillPlaceholders(MonoBehaviour m)
		{
			foreach (FieldInfo f in SerializedFields(m.GetType()))
			{
				if (Placeable(f.FieldType))
				{
					// An unassigned object field gets a placeholder instead of staying null as in
					// Unity, so a script that would throw UnassignedReferenceException there runs
					// on here.
					if ((Object)f.GetValue(m) == null) f.SetValue(m, Placeholder(m, f.Name, f.FieldType));
				}
				else if (f.FieldType.IsArray && Placeable(f.FieldType.GetElementType()))
				{
					// Unity's serializer leaves no array null: one the scene does not fill is empty
					if (f.GetValue(m) == null) f.SetValue(m, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					Array a = (Array)f.GetValue(m);
					for (int i = 0; i < a.Length; i++)
						if ((Object)a.GetValue(i) == null) a.SetValue(Placeholder(m, f.Name + "[" + i + "]", f.FieldType.GetElementType()), i);
				}
			}
		}

		/// <summary>Where the next placeholder stands: a grid of small boxes, no two overlapping.</summary>
		public static Vector3 NextPlaceholderSlot()
		{
			int slot = placeholderSlot++;
			return new Vector3(-0.84f + (slot % 29) * 0.06f, 0.47f - (slot / 29) * 0.06f, 0);
		}

		static Object Placeholder(MonoBehaviour owner, string name, Type type)
		{
			if (typeof(Material).IsAssignableFrom(type)) return new Material { name = name };
			if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(1, 1) { name = name };
			var go = new GameObject(name) { isPlaceholder = true };
			go.transform.SetParent(owner.transform, false);
			go.transform.position = NextPlaceholderSlot();
			Vector3 s = owner.transform.lossyScale;
			go.transform.localScale = new Vector3(0.05f / s.x, 0.05f / s.y, 0.05f / s.z);
			go.AddComponent<BoxCollider>();
			if (type == typeof(GameObject)) return go;
			if (type == typeof(Transform)) return go.transform;
			if (type == typeof(Collider) || type == typeof(BoxCollider)) return go.GetComponent<BoxCollider>();
			return go.AddComponent(ConcreteType(type));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	/// <summary>Object.Instantiate: a deep copy of the hierarchy whose serialized fields pointing inside the original point at the copies.</summary>
	static class Cloner
	{
		internal static T Clone<T>(T original, Vector3? position) where T : Object
		{
			if (original is Material mat) return (T)(Object)new Material(mat);
			GameObject root = original as GameObject ?? (original as Component)?.gameObject;
			if (root == null) throw new ArgumentException("cannot instantiate " + original);
			var map = new Dictionary<Object, Object>();
			GameObject copyRoot = CopyTree(root.transform, null, map, true);
			var made = new List<MonoBehaviour>();
			foreach (var kv in map.ToList())
			{
				if (kv.Key is Component c && !(c is Transform))
				{
					c.CopyTo((Component)kv.Value);
					if (c is MonoBehaviour m) { CopyFields(m, (MonoBehaviour)kv.Value, map); made.Add((MonoBehaviour)kv.Value); }
				}
			}
			if (position.HasValue) copyRoot.transform.position = position.Value;
			foreach (MonoBehaviour m in made) Engine.Wake(m);
			return (T)map[original];
		}

		static GameObject CopyTree(Transform t, Transform parent, Dictionary<Object, Object> map, bool isRoot)
		{
			GameObject o = t.gameObject;
			var go = new GameObject(isRoot ? o.name + "(Clone)" : o.name) { tag = o.tag, isPlaceholder = o.isPlaceholder };
			map[o] = go;
			map[t] = go.transform;
			t.CopyTo(go.transform);
			if (parent != null) go.transform.SetParent(parent, false);
			if (!o.activeSelf) go.SetActive(false);
			foreach (Component c in o.components)
				if (!(c is Transform)) map[c] = Engine.AddComponent(go, c.GetType(), false);
			foreach (Transform child in t.children.ToList()) CopyTree(child, go.transform, map, false);
			return go;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o && map.TryGetValue(o, out Object copy)) return copy;
			if (v is Array a && !(v is string))
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			return v;
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(MonoBehaviour from, MonoBehaviour to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Engine.SerializedFields(from.GetType()))
			{
				if (!Serializable(f.FieldType)) continue;
				object v = f.GetValue(from);
				if (v is IList list && !(v is Array))
				{
					var copy = (IList)Activator.CreateInstance(f.FieldType);
					foreach (object e in list) copy.Add(Remap(e, map));
					v = copy;
				}
				f.SetValue(to, Remap(v, map));
			}
		}
	}
}
