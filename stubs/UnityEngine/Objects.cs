// Stand-in for the Unity engine (UnityEngine): objects, components and the messages sent to scripts.
// Nothing is drawn; what would be drawn is kept so that the host can say what is on screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The rotation argument is ignored here. Unity gives the copy that rotation.
			return Cloner.Clone(original, position);
		}
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject o in Engine.objects)
			{
				if (o.destroyed || !o.activeInHierarchy) continue;
				if (o is T g) return g;
				foreach (Component c in o.components) if (c is T t) return t;
			}
			return null;
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool activeSelf_ = true;
		/// <summary>Set on a blank stand-in for a scene object that is not written.</summary>
		public bool isPlaceholder { get; internal set; }
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (value == activeSelf_) return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			// A placeholder builds the asked-for component on demand. Unity gives null for a
			// component the object does not have.
			if (isPlaceholder && typeof(Component).IsAssignableFrom(type)) return AddComponent(Engine.ConcreteType(type));
			return null;
		}
		/// <summary>
		/// This stub also searches inactive objects. Unity's GetComponentsInChildren skips them
		/// unless asked to include them.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			foreach (Transform t in transform.SelfAndDescendants())
				foreach (Component c in t.gameObject.components)
					if (c is T x) found.Add(x);
			return found.ToArray();
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.name == name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		/// <summary>Copies the component's own state onto a fresh copy (Instantiate).</summary>
		internal virtual void CopyTo(Component copy) { }
	}

	public class Behaviour : Component
	{
		bool enabled_ = true;
		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (enabled_ == value) return;
				enabled_ = value;
				if (this is MonoBehaviour m && go.activeInHierarchy) Engine.Send(m, value ? "OnEnable" : "OnDisable");
			}
		}
		internal override void CopyTo(Component copy) { ((Behaviour)copy).enabled_ = enabled_; }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
	}

	public class WaitForEndOfFrame { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = GetType().GetMethod(methodName, Engine.AnyInstance, null, Type.EmptyTypes, null);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = this };
			if (routine.MoveNext()) Engine.coroutines.Add(c);
			return c;
		}
		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;
		/// <summary>
		/// Local and world rotation are one value in this stub. In Unity the world rotation also
		/// combines the parents' rotations.
		/// </summary>
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public Transform parent
		{
			get { return parent_; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 world = position;
			parent_?.children.Remove(this);
			parent_ = p;
			p?.children.Add(this);
			if (worldPositionStays) position = world;
		}
		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		/// <summary>
		/// Only a direct child's exact name matches here. Unity's Find also accepts a
		/// slash-separated path down the hierarchy.
		/// </summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }

		public Vector3 lossyScale
		{
			get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); }
		}
		public Vector3 position
		{
			// Parent scale is applied but parent rotation is not, unlike Unity, which also rotates
			// the local offset.
			get { return parent_ == null ? localPosition : parent_.position + Vector3.Scale(parent_.lossyScale, localPosition); }
			set
			{
				if (parent_ == null) { localPosition = value; return; }
				Vector3 s = parent_.lossyScale, d = value - parent_.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public void Translate(Vector3 translation) { position = position + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}
		internal override void CopyTo(Component copy)
		{
			var t = (Transform)copy;
			t.localPosition = localPosition; t.localScale = localScale; t.rotation = rotation;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; } = 1;
		public virtual int height { get; protected set; } = 1;
	}

	public enum TextureFormat { RGBA32, RGB24, ARGB32 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width; this.height = height;
			pixels = new Color[width * height];
		}
		public Color GetPixel(int x, int y)
		{
			// Outside the texture this stub gives clear. Unity clamps or wraps the coordinates
			// according to the texture's wrap mode.
			if (x < 0 || y < 0 || x >= width || y >= height) return Color.clear;
			return pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void Apply() { }
		/// <summary>Reads the screen into the texture: nothing is drawn here, so it stays blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		/// <summary>
		/// This always returns an empty array, where Unity returns the PNG-encoded image.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material() { name = "Material"; }
		public Material(Material source)
		{
			name = source.name;
			foreach (var kv in source.properties) properties[kv.Key] = kv.Value;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string n, Color value) { properties[n] = value; }
		public Color GetColor(string n) { return properties.TryGetValue(n, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string n, float value) { properties[n] = value; }
		public float GetFloat(string n) { return properties.TryGetValue(n, out object v) ? (float)v : 0; }
		public void SetTexture(string n, Texture value) { properties[n] = value; }
		public Texture GetTexture(string n) { return properties.TryGetValue(n, out object v) ? (Texture)v : null; }
		public void SetTextureOffset(string n, Vector2 value) { properties[n + "_Offset"] = value; }
	}

	public class Renderer : Component
	{
		Material shared, instance;
		public bool enabled { get; set; } = true;
		/// <summary>As in a scene, a renderer has a material: a blank one unless one was given.</summary>
		public Material sharedMaterial { get { return instance ?? shared ?? (shared = new Material()); } set { shared = value; instance = null; } }
		/// <summary>As in Unity, the first use makes the renderer's own copy of its material.</summary>
		public Material material
		{
			get { return instance ?? (instance = shared == null ? new Material() : new Material(shared)); }
			set { shared = value; instance = null; }
		}
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy && Camera.InView(bounds); } }
		internal override void CopyTo(Component copy)
		{
			var r = (Renderer)copy;
			r.enabled = enabled; r.shared = shared; r.instance = instance == null ? null : new Material(instance);
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public Color startColor, endColor;
		public void SetVertexCount(int count) { positions = new Vector3[count]; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class TextMesh : Component
	{
		string text_ = "";
		/// <summary>As in Unity, null sets an empty text.</summary>
		public string text { get { return text_; } set { text_ = value ?? ""; } }
		public Color color { get; set; } = Color.white;
		internal override void CopyTo(Component copy) { ((TextMesh)copy).text = text; ((TextMesh)copy).color = color; }
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; } = new AudioClip();
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>How often the sound was started: no sound is made here.</summary>
		public int timesPlayed { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop or Pause, whereas in Unity it turns false once a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; timesPlayed++; }
		/// <summary>
		/// The delay is ignored and the sound starts at once. Unity waits before playing.
		/// </summary>
		public void PlayDelayed(float delay) { Play(); }
		public void PlayScheduled(double time) { Play(); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			var a = (AudioSource)copy;
			a.clip = clip; a.volume = volume; a.pitch = pitch; a.loop = loop;
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public static class AudioSettings
	{
		public static double dspTime { get { return Time.time; } }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>The camera is orthographic and looks along z: a ray hits where its x and y fall in the box.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			// maxDistance is ignored here. Unity reports no hit beyond it.
			return enabled && gameObject.activeInHierarchy && bounds.ContainsXY(ray.origin);
		}
		internal override void CopyTo(Component copy) { ((Collider)copy).enabled = enabled; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(s, center), Vector3.Scale(s, size));
			}
		}
		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			((BoxCollider)copy).center = center; ((BoxCollider)copy).size = size;
		}
	}
}
