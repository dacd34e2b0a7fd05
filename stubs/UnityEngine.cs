// Stand-in for the Unity engine (3.x/4.x API): only the members the scripts, the host and the tests
// call. Objects, components, the lifecycle (Awake, OnEnable/OnDisable, Start, Update, Invoke),
// SendMessage, prefabs and Instantiate, sphere physics, a straight-walking NavMeshAgent, animation
// and audio timing. There is no renderer and no art: Resources.Load gives a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && !this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// Destroy acts at once in this stub: the object counts as null and stops getting calls
		/// straight away, whereas Unity destroys it at the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c && !(c is Transform)) c.gameObject.RemoveComponent(c);
			else obj.destroyed = true;
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static Object Instantiate(Object original)
		{
			if (original is Component c) return Scene.Copy(c.gameObject, c);
			return Scene.Copy((GameObject)original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Scene.all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>Unity 3 activity: each object keeps its own flag.</summary>
		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (activeSelf == value) return;
				activeSelf = value;
				if (!InScene || Scene.loading) return;
				foreach (MonoBehaviour b in Behaviours()) { if (value) Scene.Wake(b); else Scene.Sleep(b); }
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>A scene object: not destroyed and not part of a prefab.</summary>
		internal bool InScene { get { return !destroyed && !transform.root.gameObject.isPrefab; } }

		internal IEnumerable<MonoBehaviour> Behaviours() { return components.OfType<MonoBehaviour>().ToArray(); }

		void Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (c is MonoBehaviour b && activeSelf && InScene && !Scene.loading) Scene.Wake(b);
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour b) Scene.Sleep(b);
			components.Remove(c);
			c.destroyed = true;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			foreach (MonoBehaviour b in Behaviours()) Scene.Sleep(b);
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			transform.parent = null;
			Scene.all.Remove(this);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		/// <summary>
		/// This stub searches inactive children too and returns their components, unlike Unity,
		/// whose GetComponentInChildren returns a component only from an active object.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found) break;
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method, private ones too, on every behaviour of this object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in Behaviours())
				received |= Scene.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Scene.Active().FirstOrDefault(g => g.name == name); }

		/// <summary>
		/// In this stub a tag no object carries gives an empty array, even one never defined, while
		/// Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Scene.Active().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: turning it off or on calls neither OnDisable nor OnEnable, unlike
		/// Unity's enabled, which does; it only gates Start and Update in Frame.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		/// <summary>Calls the method after that much game time.</summary>
		public void Invoke(string methodName, float time) { Scene.invokes.Add(new Scene.Pending { target = this, method = methodName, time = Time.time + time }); }
	}

	/// <summary>
	/// The scene: every object, the frame loop and the host side (load an empty scene, run a frame,
	/// press a key). Prefabs are objects whose root is marked isPrefab; they get no frames.
	/// </summary>
	public static class Scene
	{
		internal class Pending { public MonoBehaviour target; public string method; public float time; }
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static bool loading;
		public const float FrameTime = 1f / 30f;
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		internal static IEnumerable<GameObject> Active() { return all.Where(g => g.active && g.InScene).ToArray(); }

		/// <summary>Clears every object and the clock. While loading, no Awake runs until EndLoad.</summary>
		public static void LoadEmpty()
		{
			foreach (GameObject g in all.ToArray()) if (!g.destroyed && g.transform.parent == null) g.DestroyTree();
			all.Clear();
			invokes.Clear();
			Time.time = 0;
			loading = true;
		}

		/// <summary>Ends loading: the behaviours of the active scene objects wake, as a loaded scene's do.</summary>
		public static void EndLoad()
		{
			loading = false;
			foreach (GameObject g in Active()) foreach (MonoBehaviour b in g.Behaviours()) Wake(b);
		}

		/// <summary>Marks an object as a prefab: kept outside the scene, copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject g) { g.isPrefab = true; return g; }

		/// <summary>Presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.down.Add(key); }

		/// <summary>Runs one frame at the fixed step: Start, Update, then the invokes that fall due.</summary>
		public static void Frame()
		{
			// Every frame advances the clock by exactly FrameTime, 1/30 s, so Time.time after n
			// frames is n/30; Unity's deltaTime follows the real time each frame took.
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			MonoBehaviour[] live = Active().SelectMany(g => g.Behaviours()).ToArray();
			foreach (MonoBehaviour b in live)
				if (b.awoken && !b.started && b.enabled && b) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in live)
				if (b.started && b.enabled && b && b.gameObject.active) Call(b, "Update", null);
			foreach (Pending p in invokes.Where(p => p.time <= Time.time).ToArray())
			{
				invokes.Remove(p);
				if (p.target) Call(p.target, p.method, null);
			}
			Input.down.Clear();
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (!b.onEnabled && b.enabled && b) { b.onEnabled = true; Call(b, "OnEnable", null); }
		}

		internal static void Sleep(MonoBehaviour b)
		{
			if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable", null); }
		}

		/// <summary>Calls a method by name, as Unity does; an exception is logged and the frame goes on.</summary>
		internal static bool Call(MonoBehaviour b, string method, object value)
		{
			string key = b.GetType().FullName + "." + method;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = b.GetType(); t != null; t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == method));
				methods[key] = found = list.ToArray();
			}
			MethodInfo m1 = found.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (m1 == null) return false;
			try { m1.Invoke(b, m1.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		/// <summary>
		/// Instantiate: copies the object and its children into the scene, active, with references
		/// between its own parts pointing at the copy's parts.
		/// </summary>
		internal static Object Copy(GameObject original, Component wanted)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values.ToArray())
				if (o is Component c && !(c is Transform)) Remap(c, map);
			loading = wasLoading;
			if (!loading) Wake(copy);
			return wanted == null ? copy : map[wanted];
		}

		static void Wake(GameObject g)
		{
			if (g.active) foreach (MonoBehaviour b in g.Behaviours()) Wake(b);
			foreach (Transform child in g.transform.children.ToArray()) Wake(child.gameObject);
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			g.active = original.active;
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component clone = c.Clone();
				clone.gameObject = g;
				if (clone is MonoBehaviour b) { b.awoken = b.started = b.onEnabled = false; }
				g.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in original.transform.children) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		static void Remap(object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(target);
					if (v is Object o && map.TryGetValue(o, out Object to)) f.SetValue(target, to);
					else if (v is Object[] arr)
					{
						Object[] copy = (Object[])arr.Clone();
						for (int i = 0; i < copy.Length; i++) if (copy[i] != null && map.TryGetValue(copy[i], out Object item)) copy[i] = item;
						f.SetValue(target, copy);
					}
				}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		/// <summary>Turns about the object's own axes, in degrees.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}
		internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }
		internal static Vector3 From(Num.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	/// <summary>Rotations; the arithmetic is System.Numerics', with Unity's Euler order (z, then x, then y).</summary>
	public struct Quaternion
	{
		internal Num.Quaternion q;
		Quaternion(Num.Quaternion q) { this.q = q; }
		public static Quaternion identity { get { return new Quaternion(Num.Quaternion.Identity); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				float x = q.X, y = q.Y, z = q.Z, w = q.W;
				float pitch = (float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f));
				float yaw = (float)Math.Atan2(2 * (x * z + y * w), 1 - 2 * (x * x + y * y));
				float roll = (float)Math.Atan2(2 * (x * y + z * w), 1 - 2 * (x * x + z * z));
				return new Vector3(Angle(pitch), Angle(yaw), Angle(roll));
			}
		}

		static float Angle(float radians) { float d = radians * Mathf.Rad2Deg % 360f; return d < 0 ? d + 360f : d; }

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 z = forward.normalized;
			Vector3 x = Vector3.Cross(upwards, z).normalized;
			Vector3 y = Vector3.Cross(z, x);
			Num.Matrix4x4 m = new Num.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1);
			return new Quaternion(Num.Quaternion.Normalize(Num.Quaternion.CreateFromRotationMatrix(m)));
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return new Quaternion(Num.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t))); }
		public static Quaternion Inverse(Quaternion r) { return new Quaternion(Num.Quaternion.Inverse(r.q)); }
		// Unity's a * b applies b first, then a.
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(Num.Quaternion.Concatenate(b.q, a.q)); }
		public static Vector3 operator *(Quaternion r, Vector3 v) { return Vector3.From(Num.Vector3.Transform(v.N, r.q)); }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Clamp01(float f) { return Math.Clamp(f, 0f, 1f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		// One seeded generator a run, so a run of typed commands plays the same way each time.
		static readonly System.Random rng = new System.Random(1);
		/// <summary>Whole numbers from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>A float from min to max, both included.</summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		/// <summary>
		/// NextDouble stays below 1, so value here never reaches 1, while Unity's Random.value can
		/// be 1.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = Scene.FrameTime;
	}

	/// <summary>
	/// Only these two keys exist here, so Program's key command with any other name fails to parse;
	/// Unity's KeyCode names every key.
	/// </summary>
	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 in this stub; Unity reports the real window or display size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		/// <summary>The per-user data folder, as on a phone: $XDG_DATA_HOME (or ~/.local/share)/Game.</summary>
		public static string persistentDataPath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Game"); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct LayerMask
	{
		public int value;
	}

	public static class Resources
	{
		/// <summary>There is no art: a blank texture of that name.</summary>
		public static Object Load(string path) { return new Texture { name = path }; }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second in this stub unless set, unlike Unity, where length is the
		/// clip's real duration.
		/// </summary>
		public float length = 1f;
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		public float fov = 60f;
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera mainCamera
		{
			get { return Scene.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); }
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset = new Rect(0, 0, 100, 100);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		/// <summary>
		/// Play only raises the flag and nothing lowers it, so isPlaying stays true here, while a
		/// Unity system stops playing once its particles end.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>What started playing since the host last looked: "object clip".</summary>
		public static readonly List<string> started = new List<string>();
		public AudioClip clip;
		/// <summary>
		/// playOnAwake is stored but nothing acts on it in this stub, so a source plays only when
		/// Play is called; Unity starts the clip on enable when it is set.
		/// </summary>
		public bool loop, playOnAwake = true;
		public float volume = 1f;
		float startTime = -1f;
		AudioClip playing;

		public void Play()
		{
			if (clip == null) return;
			playing = clip;
			startTime = Time.time;
			started.Add(gameObject.name + " " + clip.name);
		}

		public bool isPlaying { get { return playing != null && (loop || time < playing.length); } }
		/// <summary>Seconds into the clip playing now.</summary>
		public float time { get { return startTime < 0 ? 0 : Time.time - startTime; } }
	}

	public enum WrapMode { Default, Once, Loop }

	public class AnimationState
	{
		public string name;
		public WrapMode wrapMode;
		public float length = 1f;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		WrapMode mode = WrapMode.Loop;
		AnimationState current;
		float startTime;

		/// <summary>Every clip's wrap mode at once, as in Unity.</summary>
		public WrapMode wrapMode
		{
			get { return mode; }
			set { mode = value; foreach (AnimationState s in states.Values) s.wrapMode = value; }
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// Any name makes a new state here, so an unknown clip still plays, whereas Unity's
				// indexer gives null for a clip the component does not have.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, wrapMode = mode };
				return s;
			}
		}

		internal override Component Clone()
		{
			Animation copy = (Animation)base.Clone();
			copy.states = new Dictionary<string, AnimationState>();
			return copy;
		}

		/// <summary>
		/// Switches at once, with no blend, in this stub; Unity's CrossFade fades over 0.3 seconds
		/// by default.
		/// </summary>
		public void CrossFade(string animation) { current = this[animation]; startTime = Time.time; }
		public void Stop() { current = null; }
		public bool isPlaying { get { return current != null && (current.wrapMode != WrapMode.Once || Time.time - startTime < current.length); } }
		/// <summary>The clip playing now, for the host's print.</summary>
		public string clip { get { return isPlaying ? current.name : null; } }
	}

	public class Collider : Component { }

	/// <summary>The only collider shape here: a sphere round center, in the object's own axes.</summary>
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// Moves by the full motion with no collision or slope check here, unlike Unity's Move,
		/// which stops at colliders in the way.
		/// </summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}

	/// <summary>Walks its object straight toward the destination at speed each frame, facing that way.</summary>
	public class NavMeshAgent : MonoBehaviour
	{
		public float speed = 3.5f;
		Vector3 target;
		bool moving;

		public Vector3 destination { get { return moving ? target : transform.position; } }

		/// <summary>
		/// Always succeeds in this stub, and the agent walks straight at the point through
		/// anything, whereas Unity plans a path over the NavMesh and can return false.
		/// </summary>
		public bool SetDestination(Vector3 position) { target = position; moving = true; return true; }

		public void Stop() { moving = false; }

		void Update()
		{
			if (!moving) return;
			Vector3 to = target - transform.position;
			to.y = 0;
			// Faces the target in one step here; a Unity agent turns at its angularSpeed.
			if (to.magnitude > 0.01f) transform.rotation = Quaternion.LookRotation(to);
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>
		/// The default reach here is 1000 units, where Unity's default is unlimited; only
		/// SphereColliders are tested, so a CharacterController is never hit, unlike in Unity.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = 1000f, int layerMask = -1)
		{
			return Cast(origin, direction.normalized, distance, layerMask, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = -1)
		{
			Vector3 d = end - start;
			return Cast(start, d.normalized, d.magnitude, layerMask, out hitInfo);
		}

		/// <summary>The nearest sphere on the ray, leaving out one that holds the start point.</summary>
		static bool Cast(Vector3 origin, Vector3 dir, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject g in Scene.Active())
			{
				if ((layerMask & (1 << g.layer)) == 0) continue;
				foreach (SphereCollider s in g.components.OfType<SphereCollider>())
				{
					Vector3 oc = origin - s.worldCenter;
					float c = Vector3.Dot(oc, oc) - s.radius * s.radius;
					if (c <= 0) continue;
					float b = Vector3.Dot(oc, dir), disc = b * b - c;
					if (disc < 0) continue;
					float t = -b - (float)Math.Sqrt(disc);
					if (t < 0 || t > maxDistance || t >= best) continue;
					best = t;
					hitInfo = new RaycastHit { collider = s, distance = t, point = origin + dir * t };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
