// Stand-in for the Unity engine: objects in one static world, components, transforms, and the frame loop
// (Engine.Frame, the stand-in's own call) that plays the engine's part for the host.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		public static implicit operator bool(Object o) { return o is not null && !o.destroyed; }
		/// <summary>
		/// This casts to GameObject, so instantiating a component throws here, where Unity would
		/// copy the component's whole object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		/// <summary>
		/// Only whole objects can be destroyed here: a component fails the cast, where Unity
		/// removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.doomed.Add(((GameObject)obj, Time.time + t)); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// This only sets the flag; Unity would also call OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		/// <summary>
		/// No Awake is called here, unlike Unity, which calls it inside AddComponent; Start waits
		/// for the next Engine.Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T c) return c;
			return default;
		}
		public T GetComponentInChildren<T>()
		{
			if (GetComponent<T>() is T c) return c;
			return transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(k => k != null);
		}
		/// <summary>
		/// When no component has the method, nothing is reported, where Unity's default SendMessage
		/// logs an error.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName);
		}
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray(); }

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) copy.components.Add(c.Clone(copy));
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public Animation animation { get { return gameObject.animation; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		internal Component Clone(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			// This is a shallow copy: a script field that points into the original object keeps
			// pointing there, where Unity's Instantiate remaps such references to the copy.
			if (c is MonoBehaviour b) b.started = false;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		// Keeps the world position and rotation, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		/// <summary>
		/// On an inactive object the routine is dropped without a word, where Unity logs an error.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine, null); }
		public void StartCoroutine(string methodName) { Engine.Run(this, (IEnumerator)Engine.Call(this, methodName), methodName); }
		public void StopCoroutine(string methodName) { Engine.Stop(r => r.owner == this && r.name == methodName); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[System.AttributeUsage(System.AttributeTargets.Class)]
	public sealed class RequireComponent : System.Attribute
	{
		/// <summary>
		/// The attribute is ignored: AddComponent does not add the required type, as Unity would.
		/// </summary>
		public RequireComponent(System.Type type) { }
	}

	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public string name;
			public int frame;
			public float until;
			public bool done;
		}
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
		static int frameCount;

		/// <summary>One frame of 1/60 s: Start, Update, coroutines, collisions, the destroys that are due, input.</summary>
		public static void Frame()
		{
			frameCount++;
			// Frames run at a fixed 60 a second. Collisions are handled after Update and the
			// coroutines, where Unity runs physics, and so sends the collision messages, before
			// Update.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
				if (!b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Routine r in routines.ToList())
			{
				if (r.done) continue;
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) Stop(k => k == r);
				else if (frameCount > r.frame && Time.time >= r.until - 1e-5f) Step(r);
			}
			Physics.Collide();
			foreach (var d in doomed.Where(d => Time.time >= d.at - 1e-5f).ToList())
			{
				doomed.Remove(d);
				Remove(d.obj);
			}
			Input.pressed.Clear();
		}

		/// <summary>Empties the world, with OnDestroy, and resets time, input and PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToList()) Remove(o);
			routines.Clear();
			doomed.Clear();
			Physics.contacts.Clear();
			Time.timeScale = 1;
			Time.time = 0;
			Input.mouseHeld = false;
			Input.pressed.Clear();
			PlayerPrefs.values.Clear();
			Application.loadedLevelName = null;
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void Remove(GameObject obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			foreach (Transform child in obj.transform.children.ToList()) Remove(child.gameObject);
			obj.transform.parent?.children.Remove(obj.transform);
			objects.Remove(obj);
			foreach (Component c in obj.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour b) Call(b, "OnDestroy");
			}
		}

		internal static void Run(MonoBehaviour owner, IEnumerator steps, string name)
		{
			if (steps == null || !owner.gameObject.activeInHierarchy) return;
			Routine r = new Routine { owner = owner, steps = steps, name = name };
			routines.Add(r);
			Step(r);
		}

		internal static void Stop(System.Predicate<Routine> which)
		{
			foreach (Routine r in routines) r.done |= which(r);
			routines.RemoveAll(r => r.done);
		}

		static void Step(Routine r)
		{
			try
			{
				if (!r.steps.MoveNext()) { Stop(k => k == r); return; }
			}
			catch (System.Exception e)
			{
				System.Console.Error.WriteLine(e);
				Stop(k => k == r);
				return;
			}
			r.frame = frameCount;
			r.until = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
		}

		/// <summary>Calls a script's message method, public or not; an exception is logged and the frame goes on.</summary>
		internal static object Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				System.Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Input
	{
		/// <summary>Set by the host: the pointer's screen position, and whether its button 0 is held.</summary>
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		internal static readonly HashSet<string> pressed = new HashSet<string>();
		/// <summary>The host presses a button for this frame.</summary>
		public static void PressButton(string name) { pressed.Add(name); }
		/// <summary>
		/// An unknown button name gives false here, where Unity throws for a button that is not set
		/// up.
		/// </summary>
		public static bool GetButtonDown(string name) { return pressed.Contains(name); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.Error.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		/// <summary>
		/// Nothing is written to disk, so the values last only as long as the process.
		/// </summary>
		public static void Save() { }
	}

	public static class Application
	{
		/// <summary>No scenes exist: the level asked for is only recorded.</summary>
		public static string loadedLevelName;
		public static void LoadLevel(string name) { loadedLevelName = name; }
	}
}
