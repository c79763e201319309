// Stand-in for the Unity engine: not Unity, only the members that the game scripts and the
// example call, and a small engine of its own in their place: one frame step (Start, FixedUpdate,
// contacts of axis-aligned boxes, Update), keys pressed for one frame, and scenes that the host
// registers and Application.LoadLevel loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				Component clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				if (clone is MonoBehaviour b) {b.started = false;}
				copy.components.Add (clone);
			}
			return copy;
		}

		public static void Destroy (Object obj)
		{
			// Removes the object from the scene at once and leaves a component passed here in
			// place; Unity destroys either, after the current update loop.
			if (obj is GameObject g) {Engine.objects.Remove (g);}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		/// <summary>
		/// Any string is taken as a tag here, while Unity throws when a tag that is not defined is
		/// set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.name == name);

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (g => g.tag == tag).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		// Moves in local space: the vector turned by the rotation.
		public void Translate (Vector3 translation) { position = position + rotation * translation; }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Collider : Component {}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);

		internal bool Overlaps (BoxCollider other)
		{
			Vector3 a = transform.position + center, b = other.transform.position + other.center;
			return Math.Abs (a.x - b.x) <= (size.x + other.size.x) / 2
				&& Math.Abs (a.y - b.y) <= (size.y + other.size.y) / 2
				&& Math.Abs (a.z - b.z) <= (size.z + other.size.z) / 2;
		}
	}

	public class Light : Behaviour {}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> flags = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { flags[name] = value; }
		public bool GetBool (string name) => flags.TryGetValue (name, out bool value) && value;
	}

	public class AudioClip : Object {}

	// Plays nothing: the clip stays set as the one played last.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play () {}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		// Turns z degrees about the z axis, then x about the x axis, then y about the y axis.
		public static Quaternion Euler (float x, float y, float z)
		{
			float r = MathF.PI / 360;
			return new Quaternion (0, MathF.Sin (y * r), 0, MathF.Cos (y * r))
				* new Quaternion (MathF.Sin (x * r), 0, 0, MathF.Cos (x * r))
				* new Quaternion (0, 0, MathF.Sin (z * r), MathF.Cos (z * r));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public static class Mathf
	{
		/// <summary>
		/// Math.Clamp throws when min is greater than max; Unity's Mathf.Clamp does not.
		/// </summary>
		public static int Clamp (int value, int min, int max) => Math.Clamp (value, min, max);
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public enum KeyCode { A, D, S, Space }

	public static class Input
	{
		internal static KeyCode[] down = new KeyCode[0];

		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 here, while Unity gives the real screen height in pixels.
		/// </summary>
		public static int height => 480;
	}

	public static class Application
	{
		/// <summary>
		/// Loads at once, inside the call; Unity completes a scene load after the call returns, in
		/// a later frame.
		/// </summary>
		public static void LoadLevel (string name) { Engine.Load (name); }
	}

	// The engine's part, for the host: the scene, the scenes it can load, and the frame step.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		public static string scene;

		public static void Register (string name, Action build) { scenes[name] = build; }

		internal static void Load (string name)
		{
			objects.Clear ();
			touching.Clear ();
			scene = name;
			if (scenes.TryGetValue (name, out Action build)) {build ();}
		}

		// An object kept out of the scene, as a prefab is, for Instantiate to copy.
		public static GameObject Prefab (string name, string tag)
		{
			GameObject prefab = new GameObject (name) { tag = tag };
			objects.Remove (prefab);
			return prefab;
		}

		// One frame at the fixed step of 0.02 s, with these keys down in it.
		public static void Frame (params KeyCode[] keys)
		{
			Input.down = keys;
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			if (Time.timeScale != 0) {
				foreach (MonoBehaviour b in Behaviours ()) {Send (b, "FixedUpdate");}
			}
			Contacts ();
			foreach (MonoBehaviour b in Behaviours ()) {Send (b, "Update");}
			Input.down = new KeyCode[0];
		}

		static List<MonoBehaviour> Behaviours () => objects.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		static void Send (MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && objects.Contains (b.gameObject)) {method.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);}
		}

		// OnTriggerEnter goes to an object's behaviours once each time its box starts to overlap
		// another object's box; touching counts.
		static void Contacts ()
		{
			// Any overlap of boxes counts here; Unity sends OnTriggerEnter only when a trigger
			// collider and a Rigidbody take part.
			List<BoxCollider> boxes = objects.SelectMany (g => g.components.OfType<BoxCollider> ()).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			foreach (BoxCollider a in boxes.Where (a => a.GetComponent<MonoBehaviour> () != null)) {
				foreach (BoxCollider b in boxes.Where (b => b.gameObject != a.gameObject && a.Overlaps (b))) {
					now.Add ((a, b));
					if (!touching.Contains ((a, b))) {
						foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {Send (m, "OnTriggerEnter", b);}
					}
				}
			}
			touching = now;
		}
	}
}
