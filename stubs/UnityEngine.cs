// Stand-in for the Unity engine, which cannot run here: the members the game's scripts call, with
// Unity's meaning, and Engine, the host's part of the engine loop (frames, triggers, input, scene).
// No rendering, physics or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// Unity's null check: false once the object is destroyed or was never set.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		/// <summary>
		/// Destruction here is immediate: the object leaves the scene and tests false at once,
		/// whereas Unity delays it until after the current frame's Update loop.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o is GameObject go) {
				foreach (var child in go.transform.children.ToArray ())
					Destroy (child.gameObject);
				go.transform.parent = null;
				foreach (var c in go.components)
					c.destroyed = true;
				Engine.scene.Remove (go);
			} else if (o is Component c)
				c.gameObject.components.Remove (c);
			o.destroyed = true;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.SetActive (source.activeSelf);
			// Only the source's own components are copied, not its child objects, unlike Unity's
			// Instantiate, which copies the whole hierarchy.
			foreach (var c in source.components.Where (c => !(c is Transform)))
				copy.components.Add (c.CloneTo (copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent (original.GetType ());
		}

		public static Object FindObjectOfType (Type type)
		{
			foreach (var go in Engine.scene)
				if (go.activeInHierarchy && go.GetComponent (type) is Component c)
					return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag, unlike Unity, whose tag setter throws for a tag not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public bool CompareTag (string t) { return tag == t; }

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		/// <summary>
		/// Awake waits for the next Engine.Frame, unlike Unity, which calls it during AddComponent
		/// on an active object.
		/// </summary>
		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public T GetComponent<T> ()
		{
			foreach (var c in components)
				if (c is T t)
					return t;
			return default (T);
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public bool CompareTag (string t) { return gameObject.CompareTag (t); }

		internal virtual Component CloneTo (GameObject owner)
		{
			var copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Component CloneTo (GameObject owner)
		{
			var copy = (MonoBehaviour)base.CloneTo (owner);
			copy.awoken = copy.started = false;
			return copy;
		}

		public static void print (object message) { Console.WriteLine (message); }

		// Runs the routine at once up to its first yield; Engine resumes it when its wait is over.
		public void StartCoroutine (IEnumerator routine) { Engine.Resume (this, routine); }

		public void Invoke (string methodName, float time)
		{
			var method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				Console.WriteLine ("Trying to Invoke method: " + GetType ().Name + "." + methodName + " couldn't be called.");
			else
				Engine.timers.Add (new Engine.Timer { at = Engine.clock + time, owner = this, method = method });
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position is a plain field, so moving a parent leaves its children where they are, unlike
		/// Unity, where children move with their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		/// <summary>
		/// Only direct children match, by exact name; Unity's Find also takes a path such as a/b.
		/// </summary>
		public Transform Find (string n) { return children.FirstOrDefault (t => t.name == n); }
		public void Translate (Vector3 translation) { position = position + rotation * translation; }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position); }

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public class Collider : Component { }
	public class Camera : Behaviour { public float fieldOfView = 60f; }
	public class AnimationClip : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip lastPlayed;
		public void PlayOneShot (AudioClip clip) { lastPlayed = clip; }
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public string state = "";
		public void SetBool (string parameter, bool value) { bools [parameter] = value; }
		public void Play (string stateName) { state = stateName; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	/// <summary>
	/// Only two key codes exist here, whereas Unity's KeyCode lists every key.
	/// </summary>
	public enum KeyCode { None, J }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random ();
		public static int Range (int min, int max) { return source.Next (min, max); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			var a = axis.normalized;
			float half = angle * MathF.PI / 360f, s = MathF.Sin (half);
			return new Quaternion (a.x * s, a.y * s, a.z * s, MathF.Cos (half));
		}

		// The rotation whose forward (z) axis points along forward, with y as close to up as it goes.
		public static Quaternion LookRotation (Vector3 forward)
		{
			var f = forward.normalized;
			if (f.magnitude < 0.5f)
				return identity;
			var r = Vector3.Cross (Vector3.up, f).normalized;
			if (r.magnitude < 0.5f)
				r = new Vector3 (1, 0, 0);
			var u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z, s;
			if (trace > 0) {
				s = MathF.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				s = MathF.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				s = MathF.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = MathF.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Vector3.Cross (u, v) * 2f;
			return v + t * q.w + Vector3.Cross (u, t);
		}

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w); }
	}

	/// <summary>
	/// The host's part of the engine: the scene, the frame loop, triggers and input.
	/// </summary>
	public static class Engine
	{
		internal class Timer
		{
			public double at;
			public MonoBehaviour owner;
			public IEnumerator routine;
			public MethodInfo method;
		}

		internal static readonly List<GameObject> scene = new List<GameObject> ();
		// Game time, kept in double so that timers fall due on the frame they were set for.
		internal static double clock;
		internal static readonly List<Timer> timers = new List<Timer> ();

		public static IReadOnlyList<GameObject> Objects { get { return scene; } }

		public static GameObject Find (string name) { return scene.FirstOrDefault (go => go.name == name); }

		// An object kept out of the scene, as a prefab asset is: only its copies take part.
		public static GameObject Prefab (string name)
		{
			var go = new GameObject (name);
			scene.Remove (go);
			return go;
		}

		public static void Clear ()
		{
			foreach (var go in scene.ToArray ())
				Object.Destroy (go);
			timers.Clear ();
			Input.pressed.Clear ();
		}

		public static void Press (KeyCode key) { Input.pressed.Add (key); }

		// One frame: Awake, then Start for the behaviours that have not had them, Update, then the
		// coroutines and Invokes that are due.
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds;
			clock += seconds;
			Time.time = (float)clock;
			foreach (var b in Live ().Where (b => !b.awoken)) {
				b.awoken = true;
				Send (b, "Awake");
			}
			foreach (var b in Live ().Where (b => b.enabled && !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (var b in Live ().Where (b => b.enabled && b.started))
				if (b.gameObject.activeInHierarchy)
					Send (b, "Update");
			Timer due;
			while ((due = timers.Where (t => t.at <= clock + 1e-6).OrderBy (t => t.at).FirstOrDefault ()) != null) {
				timers.Remove (due);
				if (!due.owner)
					continue;
				if (due.routine == null)
					Call (due.owner, due.method);
				else if (due.owner.gameObject.activeInHierarchy)
					Resume (due.owner, due.routine);
			}
			Input.pressed.Clear ();
		}

		// OnTriggerEnter or OnTriggerExit on both sides, each side's behaviours given the other's Collider.
		public static void Trigger (GameObject a, GameObject b, bool enter)
		{
			var message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			var colliderA = a.GetComponent<Collider> ();
			var colliderB = b.GetComponent<Collider> ();
			foreach (var behaviour in a.components.OfType<MonoBehaviour> ().ToArray ())
				if (a)
					Send (behaviour, message, colliderB);
			foreach (var behaviour in b.components.OfType<MonoBehaviour> ().ToArray ())
				if (b)
					Send (behaviour, message, colliderA);
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine)
		{
			try {
				if (routine.MoveNext ())
					timers.Add (new Timer { at = clock + (routine.Current is WaitForSeconds w ? w.seconds : 1e-3f), owner = owner, routine = routine });
			} catch (Exception e) {
				Console.WriteLine (e);
			}
		}

		static List<MonoBehaviour> Live ()
		{
			return scene.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static void Send (MonoBehaviour b, string message, params object[] args)
		{
			if (!b)
				return;
			var method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				Call (b, method, args.Take (method.GetParameters ().Length).ToArray ());
		}

		// A script's exception is printed, as Unity's console does, and the frame goes on.
		static void Call (MonoBehaviour b, MethodInfo method, params object[] args)
		{
			try {
				var result = method.Invoke (b, args);
				if (result is IEnumerator routine)
					Resume (b, routine);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
