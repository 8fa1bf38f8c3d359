// Stand-in for the Unity engine (UnityEngine), not a rebuild of it: the members these scripts call,
// a plain frame loop (Engine, which plays the player's part), plain box physics and PlayerPrefs in a
// file in the working directory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class ExecuteInEditMode : Attribute { }

	public class Object
	{
		public string name;
		internal bool destroyed;
		/// <summary>
		/// Only GameObjects can be cloned here: passing a component throws InvalidCastException,
		/// whereas Unity clones the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject g = Engine.Clone((GameObject)original);
			g.transform.position = position;
			g.transform.localRotation = rotation;
			return g;
		}
		public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
		public static void DestroyObject(Object obj) => Destroy(obj);
		public static T[] FindObjectsOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public int layer;
		public Transform transform { get; }
		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Activation here only calls Awake on behaviours not yet awoken. Unity also sends
		/// OnEnable, and OnDisable on deactivation, which this stub never calls.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) Engine.Awaken(this);
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (activeInHierarchy) Engine.Awaken(this);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		private Transform p;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 e;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Transform parent
		{
			get => p;
			set { p?.children.Remove(this); p = value; value?.children.Add(this); }
		}
		public Vector3 localEulerAngles
		{
			get => e;
			set => e = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
		}
		public Quaternion localRotation { get => Quaternion.Euler(e); set => localEulerAngles = value.eulerAngles; }
		public Vector3 position
		{
			get => p == null ? localPosition : p.TransformPoint(localPosition);
			set => localPosition = p == null ? value : p.InverseTransformPoint(value);
		}
		public Vector3 TransformDirection(Vector3 d) => p == null ? localRotation * d : p.TransformDirection(localRotation * d);
		public Vector3 TransformPoint(Vector3 v) => position + TransformDirection(v);
		public Vector3 InverseTransformDirection(Vector3 d) => localRotation.Unrotate(p == null ? d : p.InverseTransformDirection(d));
		public Vector3 InverseTransformPoint(Vector3 v) => InverseTransformDirection(v - position);
		private static float Wrap(float a) => ((a % 360f) + 360f) % 360f;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
		public float this[int i] { get => i == 0 ? x : i == 1 ? y : z; set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; } }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(Vector3 e) => new Quaternion { eulerAngles = e };
		private static Vector3 Turn(Vector3 v, int axis, float deg)
		{
			double r = deg * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			if (axis == 2) return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
			if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) => Turn(Turn(Turn(v, 2, q.eulerAngles.z), 0, q.eulerAngles.x), 1, q.eulerAngles.y);
		internal Vector3 Unrotate(Vector3 v) => Turn(Turn(Turn(v, 1, -eulerAngles.y), 0, -eulerAngles.x), 2, -eulerAngles.z);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color Lerp(Color x, Color y, float t) => new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int v) => Math.Abs(v);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static int Clamp(int v, int min, int max) => Math.Clamp(v, min, max);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
	}

	public static class Random
	{
		private static System.Random r = new System.Random();
		public static void InitState(int seed) => r = new System.Random(seed);
		/// <summary>
		/// The result here is always below max, while Unity's float Range can also return max
		/// itself.
		/// </summary>
		public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
		public static int Range(int min, int max) => r.Next(min, max);
		public static Vector2 insideUnitCircle
		{
			get
			{
				double a = r.NextDouble() * 2 * Math.PI, d = Math.Sqrt(r.NextDouble());
				return new Vector2((float)(Math.Cos(a) * d), (float)(Math.Sin(a) * d));
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>
		/// Only sets Engine.quit, which stops Engine.Run and the command loop. The rest of the
		/// current frame still runs.
		/// </summary>
		public static void Quit() => Engine.quit = true;
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, realtimeSinceStartup, timeScale = 1;
	}

	public enum KeyCode { None, C, O, Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouse;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouse;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public static class LayerMask
	{
		private static Dictionary<string, int> layers = new Dictionary<string, int>();
		/// <summary>
		/// In this stub an unknown layer name gets the next free number from 8 up, whereas Unity
		/// returns -1 for a layer that is not defined.
		/// </summary>
		public static int NameToLayer(string name) => layers.TryGetValue(name, out int l) ? l : layers[name] = layers.Count + 8;
	}

	public static class Resources
	{
		/// <summary>
		/// A path with no prefab throws KeyNotFoundException here, whereas Unity's Resources.Load
		/// returns null.
		/// </summary>
		public static Object Load(string path) => Engine.prefabs[path];
	}

	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";
		private static Dictionary<string, string> data;
		/// <summary>
		/// Keys and values live in a tab-separated file that is read once and rewritten on every
		/// set or delete, unlike Unity, which writes prefs on PlayerPrefs.Save or at quit.
		/// </summary>
		internal static Dictionary<string, string> Data => data ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(l => l[0], l => l[1])
			: new Dictionary<string, string>();
		internal static void Reload() => data = null;
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => HasKey(key) ? int.Parse(Data[key]) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => HasKey(key) ? Data[key] : defaultValue;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static void SetString(string key, string value) { Data[key] = value; Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
		private static void Save() => File.WriteAllLines(FileName, Data.Select(p => p.Key + "\t" + p.Value));
	}

	public class Camera : Behaviour { }

	public class Material : Object
	{
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color color) => colors[name] = color;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
	}

	public class Skybox : Behaviour { public Material material; }

	public class MeshRenderer : Component
	{
		private Material m;
		public Material material { get => m ??= new Material(); set => m = value; }
	}

	public class Mesh : Object { public Vector3[] vertices; public int[] triangles; }

	public class MeshFilter : Component { public Mesh mesh; }

	public class ParticleSystem : Component
	{
		public float duration = 1;
		private float end = -1;
		public bool isPlaying => Time.time < end;
		public void Play() => end = Time.time + duration;
		public void Stop() => end = -1;
	}

	public class AudioClip : Object { public float length = 0.5f; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		private float end = -1;
		public bool isPlaying => Time.realtimeSinceStartup < end;
		public void Play()
		{
			end = Time.realtimeSinceStartup + clip.length;
			Console.WriteLine("sound " + clip.name);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public enum ForceMode { Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool freezeRotation;
		public float mass = 1;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force * (1 / mass) : force;
	}

	public class Collider : Component { public bool isTrigger; }

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal Vector3 Center => transform.TransformPoint(center);
		internal Vector3 Extents
		{
			get
			{
				Vector3 e = Vector3.zero;
				for (int i = 0; i < 3; i++)
				{
					Vector3 axis = Vector3.zero;
					axis[i] = size[i] / 2;
					Vector3 w = transform.TransformDirection(axis);
					e += new Vector3(Math.Abs(w.x), Math.Abs(w.y), Math.Abs(w.z));
				}
				return e;
			}
		}
	}

	public struct ContactPoint { public Vector3 normal; }

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform;
		public ContactPoint[] contacts;
	}

	public static class Engine
	{
		private class Routine { public MonoBehaviour owner; public IEnumerator it; public float at; public int frame; public bool endOfFrame; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		public static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		public static bool quit;
		private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		private static bool tapped;
		private static int frame;
		private static List<Routine> routines = new List<Routine>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(), triggered = new HashSet<(Collider, Collider)>();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Press(KeyCode key) => pressed.Add(key);
		public static void Tap() => tapped = true;
		/// <summary>
		/// Every frame lasts exactly 1/targetFrameRate seconds, or 1/30 when it is unset, unlike
		/// Unity's measured frame time. deltaTime is that value times timeScale.
		/// </summary>
		private static float Dt => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Dt); n > 0 && !quit; n--) Step();
		}

		public static void Step()
		{
			frame++;
			Time.unscaledDeltaTime = Dt;
			Time.deltaTime = Dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Dt;
			Input.keys = pressed;
			pressed = new HashSet<KeyCode>();
			Input.mouse = tapped;
			tapped = false;
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started) { mb.started = true; Call(mb, "Start"); }
			// Physics runs once per frame with the frame's deltaTime, after Start and before
			// Update, instead of on Unity's fixed timestep. Every Rigidbody falls under gravity,
			// and only box colliders on active objects count.
			PhysicsStep();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started) Call(mb, "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.endOfFrame && r.frame < frame && Time.time >= r.at) Resume(r);
			Broadcast("OnGUI");
			foreach (Routine r in routines.ToArray())
				if (r.endOfFrame) Resume(r);
			foreach (var d in destroys.ToArray())
				if (d.at <= Time.time) { destroys.Remove(d); Kill(d.obj); }
			Input.keys.Clear();
			Input.mouse = false;
		}

		public static void Reset()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); destroys.Clear(); routines.Clear(); prefabs.Clear(); touching.Clear(); triggered.Clear(); pressed.Clear();
			tapped = quit = false;
			Time.deltaTime = Time.unscaledDeltaTime = Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			DG.Tweening.DOTween.timeScale = 1;
			PlayerPrefs.Reload();
		}

		public static void Broadcast(string method, params object[] args)
		{
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, method, args);
		}

		private static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject g in objects.ToArray())
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
					if (mb.enabled && !mb.destroyed && g.activeInHierarchy) yield return mb;
		}

		private static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			if (!methods.TryGetValue((mb.GetType(), name), out MethodInfo m))
				methods[(mb.GetType(), name)] = m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
		}

		internal static void Awaken(GameObject g)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Collect(g, list);
			foreach (MonoBehaviour mb in list)
				if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
		}

		private static void Collect(GameObject g, List<MonoBehaviour> list)
		{
			if (!g.active) return;
			list.AddRange(g.components.OfType<MonoBehaviour>());
			foreach (Transform c in g.transform.children.ToArray()) Collect(c.gameObject, list);
		}

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy(original, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c)
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					{
						object v = f.GetValue(c);
						f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out Object m) ? m : v);
					}
			if (root.activeInHierarchy) Awaken(root);
			return root;
		}

		private static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			// The copy keeps the source's name, whereas Unity appends (Clone) to the name of an
			// instantiated object.
			GameObject g = new GameObject(src.name) { active = src.active, layer = src.layer };
			g.transform.parent = parent;
			g.transform.e = src.transform.e;
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children.ToArray()) Copy(child.gameObject, g.transform, map);
			return g;
		}

		private static void Kill(Object o)
		{
			if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)o;
			g.transform.parent = null;
			Drop(g);
		}

		private static void Drop(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform c in g.transform.children) Drop(c.gameObject);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			Routine r = new Routine { owner = owner, it = it };
			routines.Add(r);
			if (!Advance(r)) routines.Remove(r);
		}

		private static void Resume(Routine r)
		{
			if (!r.owner.gameObject.activeInHierarchy || !Advance(r)) routines.Remove(r);
		}

		private static bool Advance(Routine r)
		{
			r.frame = frame;
			r.at = 0;
			r.endOfFrame = false;
			if (!r.it.MoveNext()) return false;
			if (r.it.Current is WaitForSeconds w) r.at = Time.time + w.seconds;
			r.endOfFrame = r.it.Current is WaitForEndOfFrame;
			return true;
		}

		private static void PhysicsStep()
		{
			List<BoxCollider> all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
			HashSet<Collider> live = new HashSet<Collider>(all);
			touching.RemoveWhere(k => !live.Contains(k.Item1) || !live.Contains(k.Item2));
			triggered.RemoveWhere(k => !live.Contains(k.Item1) || !live.Contains(k.Item2));
			foreach (Rigidbody body in all.Select(c => c.GetComponent<Rigidbody>()).Where(b => b != null).Distinct().ToList())
			{
				body.velocity += Physics.gravity * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
				List<BoxCollider> own = all.Where(c => Under(c.transform, body.transform)).ToList();
				List<BoxCollider> others = all.Except(own).ToList();
				foreach (bool triggers in new[] { false, true })
					foreach (BoxCollider c in own)
						foreach (BoxCollider o in others)
						{
							if ((c.isTrigger || o.isTrigger) != triggers) continue;
							HashSet<(Collider, Collider)> set = triggers ? triggered : touching;
							if (!Overlap(c, o, out Vector3 n, out float depth)) { set.Remove((c, o)); continue; }
							bool first = set.Add((c, o));
							if (triggers)
							{
								// Enter messages go only to the moving body's object, once per
								// pair until they separate. Unity also tells the other object and
								// sends Stay and Exit messages, which this stub never does.
								if (first) Send(body.gameObject, "OnTriggerEnter", o);
								continue;
							}
							body.transform.position += n * depth;
							float into = body.velocity.x * n.x + body.velocity.y * n.y + body.velocity.z * n.z;
							if (into < 0) body.velocity -= n * into;
							if (first) Send(body.gameObject, "OnCollisionEnter", new Collision { gameObject = o.gameObject, transform = o.transform, contacts = new[] { new ContactPoint { normal = n } } });
						}
			}
		}

		private static bool Under(Transform t, Transform root) => t == root || (t.parent != null && Under(t.parent, root));

		private static void Send(GameObject g, string method, object arg)
		{
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
				if (mb.enabled) Call(mb, method, arg);
		}

		private static bool Overlap(BoxCollider c, BoxCollider o, out Vector3 normal, out float depth)
		{
			Vector3 a = c.Center, b = o.Center, ea = c.Extents, eb = o.Extents;
			normal = Vector3.zero;
			depth = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float d = ea[i] + eb[i] - Math.Abs(a[i] - b[i]);
				if (d <= 0.001f) return false;
				if (d < depth) { depth = d; normal = Vector3.zero; normal[i] = a[i] >= b[i] ? 1 : -1; }
			}
			return true;
		}
	}
}
