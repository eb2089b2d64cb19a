// Stand-in for the Unity engine (UnityEngine), which does not run on these machines: only the
// types and members the game's scripts call, with plain behaviour (no physics, rendering or
// sound), and the frame loop (Engine) that the console host and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 to = target - current;
			float distance = to.magnitude;
			if (distance <= maxDistanceDelta || distance == 0) return target;
			return current + to / distance * maxDistanceDelta;
		}

		/// <summary>Turns the direction of a towards b by t and blends the lengths.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float la = a.magnitude, lb = b.magnitude;
			float cos = la * lb == 0 ? 1 : Math.Clamp(Dot(a, b) / (la * lb), -1, 1);
			double angle = Math.Acos(cos);
			if (angle < 1e-4) return a + (b - a) * t;
			Vector3 na = a / la, nb = b / lb;
			double sin = Math.Sin(angle);
			Vector3 dir = na * (float)(Math.Sin((1 - t) * angle) / sin) + nb * (float)(Math.Sin(t * angle) / sin);
			return dir * (la + (lb - la) * t);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Unity's order: around z, then x, then y, in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		static Quaternion Axis(Vector3 axis, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		/// <summary>The rotation whose forward is the given direction and whose up leans to up.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(up, f).normalized;
			if (r == Vector3.zero) r = Vector3.Cross(Vector3.forward, f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0)
			{
				float s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float sz = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / sz, (f.y + u.z) / sz, sz / 4, (r.y - u.x) / sz);
		}
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float sign = Dot(a, b) < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float length = (float)Math.Sqrt(Dot(q, q));
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float cos = Dot(a, b), sign = 1;
			if (cos < 0) { cos = -cos; sign = -1; }
			if (cos > 0.9995f) return Lerp(a, b, t);
			double angle = Math.Acos(cos), sin = Math.Sin(angle);
			float wa = (float)(Math.Sin((1 - t) * angle) / sin), wb = sign * (float)(Math.Sin(t * angle) / sin);
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}

		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>Scaled game seconds since the host started.</summary>
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame lasts a fixed 1/60 of a second times timeScale, so 60 frames at timeScale 1
		/// add one second to Time.time; Unity measures the real time each frame took.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyUp(string name) => !held.Contains(name) && before.Contains(name);
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
		public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
		/// <summary>
		/// Always 0 in this stub; Unity returns the axis's value between -1 and 1 from the player's
		/// input.
		/// </summary>
		public static float GetAxisRaw(string axisName) => 0f;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the run, unlike Unity, which saves them to disk between
		/// runs.
		/// </summary>
		static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
		public static int GetInt(string key) => saved.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => saved[key] = value;
		public static float GetFloat(string key) => saved.TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static void SetFloat(string key, float value) => saved[key] = value;
		public static void DeleteAll() => saved.Clear();
	}

	public static class QualitySettings
	{
		static int level;
		/// <summary>
		/// A fixed list here; Unity returns the quality levels set in the project.
		/// </summary>
		public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static void SetQualityLevel(int index) => level = index;
		public static int GetQualityLevel() => level;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 here; Unity reports the real screen's size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Application
	{
		/// <summary>
		/// Prints the address instead of opening it in a browser, as Unity does.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Physics
	{
		public static void IgnoreLayerCollision(int layer1, int layer2) { }
		/// <summary>
		/// Always empty here; Unity returns every collider the ray crosses.
		/// </summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) => new RaycastHit[0];
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class Object
	{
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }
		internal bool destroyed;

		public static bool operator ==(Object a, Object b) => (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>Copies a GameObject with its components into the scene, named "X(Clone)".</summary>
		public static GameObject Instantiate(GameObject original)
		{
			// Components here are shallow copies whose fields keep pointing at what the original's
			// fields pointed at, and their Awake waits for the next frame. Unity redirects
			// references to the original's own objects onto the copy and calls Awake during
			// Instantiate.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.activeSelf = original.activeSelf;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
				copy.components.Add(c.CloneInto(copy));
			return copy;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Takes effect at the end of the frame in which t game seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Time.time + t));
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			// The new script's Awake runs at the start of the next frame; Unity calls it here,
			// during AddComponent, when the object is active.
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>An active object of the loaded scene by its exact name, or null.</summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

		/// <summary>Calls the named method on each script of this object, with the value when it takes one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// Objects with no method of that name are passed over silently, whereas Unity's
			// SendMessage logs an error when no script receives the message.
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
			{
				MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null) continue;
				ParameterInfo[] parameters = method.GetParameters();
				object[] args = parameters.Length == 0 ? null
					: new[] { value is IConvertible && !parameters[0].ParameterType.IsInstanceOfType(value) ? Convert.ChangeType(value, parameters[0].ParameterType) : value };
				method.Invoke(script, args);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal Component CloneInto(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour script) script.awake = script.started = false;
			return c;
		}
	}

	/// <summary>A transform has no parent here, so local equals world.</summary>
	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Vector3 localPosition { get => position; set => position = value; }
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeSelf;
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public static void print(object message) => Console.WriteLine(message);

		/// <summary>Runs the routine to its first yield; the frame loop resumes it when due.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.Advance(this, routine);
			return new Coroutine();
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop is called; Unity clears it when a clip that does not
		/// loop ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
	}

	/// <summary>Remembers the state played; each clip lasts one game second.</summary>
	public class Animator : Behaviour
	{
		float playedAt = Time.time;
		public string state { get; private set; }
		public void Play(string stateName)
		{
			state = stateName;
			playedAt = Time.time;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = Time.time - playedAt };
		/// <summary>
		/// Always false here; Unity reports whether the layer is blending between states.
		/// </summary>
		public bool IsInTransition(int layerIndex) => false;
	}

	public class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
	}

	public class Animation : Behaviour
	{
		string playing;
		public bool isPlaying => playing != null;
		public bool IsPlaying(string name) => playing == name;
		public void Play() => playing = playing ?? "";
		public void Play(string animation) => playing = animation;
		public void Stop() => playing = null;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class TrailRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Mesh : Object
	{
		Vector3[] meshNormals = new Vector3[0];
		int[][] subMeshes = new int[0][];
		public Vector3[] normals { get => (Vector3[])meshNormals.Clone(); set => meshNormals = (Vector3[])value.Clone(); }
		public int subMeshCount { get => subMeshes.Length; set => Array.Resize(ref subMeshes, value); }
		public int[] GetTriangles(int submesh) => (int[])subMeshes[submesh].Clone();
		public void SetTriangles(int[] triangles, int submesh) => subMeshes[submesh] = (int[])triangles.Clone();
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112
	}

	public enum ForceMode { Impulse }

	/// <summary>Holds the body's values; nothing moves it.</summary>
	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1f;
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity += rotation * force / mass;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Found by the object name Main Camera, unlike Unity, which takes the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// The size is ignored here; Unity makes a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public enum FontStyle { Normal, Bold }

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
	}

	public class GUISkin
	{
		public GUIStyle box { get; } = new GUIStyle();
		public GUIStyle button { get; } = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
	}

	/// <summary>Records what is drawn in the frame; a button is true once for the label the host clicked.</summary>
	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static void Space(float pixels) { }
		public static void Box(string text) => Engine.drawn.Add(text);
		public static void Box(Texture image) => Engine.drawn.Add("(image)");
		public static bool Button(string text)
		{
			Engine.drawn.Add("[" + text + "]");
			if (Engine.click != text) return false;
			Engine.click = null;
			return true;
		}
	}

	/// <summary>
	/// The host's side of the stand-in: the objects of the loaded scene and one frame of the
	/// engine, with the keys held and the on-screen button clicked for it.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		internal static List<string> drawn = new List<string>();
		internal static string click;

		/// <summary>What GUILayout drew in the last frame: box texts, and buttons as [label].</summary>
		public static IReadOnlyList<string> Drawn { get; private set; } = new List<string>();

		/// <summary>Every object of the loaded scene, inactive ones too.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>Runs frames with these keys held ("w", "space", "escape"...) and the on-screen button with this label clicked in the first.</summary>
		public static void Frames(int count = 1, string[] keys = null, string clickLabel = null)
		{
			click = clickLabel;
			for (int i = 0; i < count; i++)
			{
				Frame(keys ?? new string[0]);
				click = null;
			}
		}

		static void Frame(string[] keys)
		{
			Time.time += Time.deltaTime;
			Input.before = Input.held;
			Input.held = new HashSet<string>(keys);

			List<MonoBehaviour> fresh = Scripts().Where(s => !s.started).ToList();
			foreach (MonoBehaviour s in fresh.Where(s => !s.awake))
			{
				s.awake = true;
				Call(s, "Awake");
			}
			foreach (MonoBehaviour s in fresh.Where(Live))
			{
				s.started = true;
				Call(s, "Start");
			}
			foreach (MonoBehaviour s in Scripts()) if (Live(s) && s.started) Call(s, "Update");

			foreach (var r in routines.Where(r => r.due <= Time.time).ToList())
			{
				routines.Remove(r);
				// A routine stops only when its owner is destroyed; Unity also stops coroutines
				// when the owner's object is deactivated.
				if (!r.owner.destroyed) Advance(r.owner, r.routine);
			}

			drawn = new List<string>();
			foreach (MonoBehaviour s in Scripts()) if (Live(s) && s.started) Call(s, "OnGUI");
			Drawn = drawn;

			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(d);
				Remove(d.target);
			}
			SceneManagement.SceneManager.LoadPending();
		}

		/// <summary>Empties the scene, as a scene load does.</summary>
		public static void Clear()
		{
			foreach (GameObject o in objects.ToList()) Remove(o);
			destroys.Clear();
			routines.Clear();
		}

		/// <summary>Calls OnCollisionEnter or OnCollisionExit on the scripts of both objects, each told of the other.</summary>
		public static void Contact(GameObject a, GameObject b, bool enter)
		{
			string method = enter ? "OnCollisionEnter" : "OnCollisionExit";
			foreach (MonoBehaviour s in a.GetComponents<MonoBehaviour>()) Call(s, method, new Collision(b));
			foreach (MonoBehaviour s in b.GetComponents<MonoBehaviour>()) Call(s, method, new Collision(a));
		}

		internal static void Advance(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
			routines.Add((owner, routine, Time.time + wait));
		}

		static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

		static bool Live(MonoBehaviour s) => !s.destroyed && s.isActiveAndEnabled;

		static void Call(MonoBehaviour script, string name, params object[] args)
		{
			MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.GetParameters().Length == args.Length) method.Invoke(script, args);
		}

		static void Remove(Object target)
		{
			// No OnDestroy is called here, unlike Unity, which calls it on each destroyed script.
			target.destroyed = true;
			if (target is GameObject o)
			{
				objects.Remove(o);
				foreach (Component c in o.components) c.destroyed = true;
			}
			else if (target is Component c) c.gameObject.components.Remove(c);
		}
	}
}

namespace UnityEngine.AI
{
	/// <summary>Nothing of the navigation module is called; the type only lets the namespace exist.</summary>
	internal static class Navigation { }
}
