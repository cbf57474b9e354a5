// Stand-in for the Unity engine: not the engine, only the members this project's scripts call,
// enough to run them. Engine.Load and Engine.Step do the player's part: load a scene and run one
// frame. Nothing is drawn, heard or simulated; the host delivers taps, touches and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public class Object
	{
		string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		// Clones a GameObject with its components and children; references inside it are pointed
		// at the copies, as Unity does. The clone is a root of the loaded scene.
		public static Object Instantiate(Object original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject go = ((GameObject)original).Copy(map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(c), map));
			Engine.roots.Add(go);
			go.Refresh();
			return go;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, n;
			if (o != null) return map.TryGetValue(o, out n) ? n : o;
			Array a = v as Array;
			if (a == null) return v;
			a = (Array)a.Clone();
			for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
			return a;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, on;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			Refresh();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (on && b != null) b.Wake();
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		// Calls the method of that name, public or not, on each script of this object.
		public void SendMessage(string methodName, object value = null)
		{
			bool found = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) found |= b.Send(methodName, value);
			if (!found) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(name);
			go.tag = tag;
			go.active = active;
			go.components.Clear();
			map[this] = go;
			foreach (Component c in components)
			{
				Component n = c.Copy(go);
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in transform.children)
			{
				Transform t = child.gameObject.Copy(map).transform;
				t.parentT = go.transform;
				go.transform.children.Add(t);
			}
			return go;
		}

		// Unity's messages as the object's state in the loaded scene changes: Awake the first time
		// it is active, OnEnable, and OnDisable (which stops its coroutines).
		internal void Refresh()
		{
			Transform root = transform;
			while (root.parent != null) root = root.parent;
			bool now = activeInHierarchy && Engine.roots.Contains(root.gameObject);
			if (now != on)
			{
				on = now;
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				{
					if (now) b.Wake();
					else
					{
						b.routines.Clear();
						b.Send("OnDisable", null);
					}
				}
			}
			foreach (Transform t in transform.children.ToArray()) t.gameObject.Refresh();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal Component Copy(GameObject to)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = to;
			c.Fresh();
			return c;
		}

		internal virtual void Fresh() { }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (parentT != null) parentT.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				parentT = value;
				if (value != null) value.children.Add(this);
				gameObject.Refresh();
			}
		}

		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string n) { return children.FirstOrDefault(c => c.name == n); }
		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

		internal override void Fresh()
		{
			parentT = null;
			children = new List<Transform>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal class Routine
		{
			public string name;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		internal List<Routine> routines = new List<Routine>();
		internal bool awake, started;

		public void StartCoroutine(string methodName)
		{
			Run(methodName, (IEnumerator)Method(methodName).Invoke(this, null));
		}

		public void StartCoroutine(IEnumerator routine) { Run(null, routine); }

		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }

		void Run(string routineName, IEnumerator body)
		{
			Routine r = new Routine { name = routineName, body = body };
			routines.Add(r);
			Advance(r);
		}

		// Runs the routine to its next yield: null or a number waits a frame, WaitForSeconds that
		// much game time.
		internal void Advance(Routine r)
		{
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.frame = Time.frameCount;
			r.until = w == null ? 0 : Time.time + w.seconds;
		}

		internal void Wake()
		{
			if (!awake)
			{
				awake = true;
				Send("Awake", null);
			}
			Send("OnEnable", null);
		}

		MethodInfo Method(string methodName)
		{
			string key = GetType().FullName + "." + methodName;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == methodName);
			return m;
		}

		internal bool Send(string methodName, object arg)
		{
			MethodInfo m = Method(methodName);
			if (m == null) return false;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		internal override void Fresh()
		{
			routines = new List<Routine>();
			awake = started = false;
		}
	}

	// The player loop, which Unity runs and the host calls here.
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();

		// Loads a scene: the roots of the one before that it does not keep are unloaded.
		public static void Load(params GameObject[] scene)
		{
			GameObject[] old = roots.ToArray();
			roots = new List<GameObject>(scene);
			foreach (GameObject go in old) go.Refresh();
			foreach (GameObject go in scene) go.Refresh();
		}

		// One frame of dt seconds: Start, Update, the coroutines, LateUpdate.
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in roots.ToArray()) Collect(go, live);
			foreach (MonoBehaviour b in live)
				if (!b.started && b.gameObject.on)
				{
					b.started = true;
					b.Send("Start", null);
				}
			Each(live, "Update");
			foreach (MonoBehaviour b in live)
				foreach (MonoBehaviour.Routine r in b.routines.ToArray())
					if (b.routines.Contains(r) && Time.frameCount > r.frame && Time.time >= r.until) b.Advance(r);
			Each(live, "LateUpdate");
		}

		public static void Run(float seconds, float dt)
		{
			for (float t = 0; t < seconds; t += dt) Step(dt);
		}

		static void Each(List<MonoBehaviour> live, string message)
		{
			foreach (MonoBehaviour b in live)
				if (b.gameObject.on && b.enabled) b.Send(message, null);
		}

		static void Collect(GameObject go, List<MonoBehaviour> live)
		{
			if (!go.on) return;
			live.AddRange(go.components.OfType<MonoBehaviour>());
			foreach (Transform t in go.transform.children) Collect(t.gameObject, live);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		// This host is not an Android device.
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
	}

	public static class Screen
	{
		public const int width = 1136, height = 640;
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Max(0f, Math.Min(1f, t)); }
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
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Collider2D : Component
	{
		public bool enabled = true;
	}

	public class CircleCollider2D : Collider2D
	{
		public Vector2 offset;
		public float radius;
	}

	public class Renderer : Component
	{
		public string sortingLayerName;
	}

	// Particles are counted, not drawn.
	public class ParticleSystem : Component
	{
		public int particleCount;
		public void Emit(int count) { particleCount += count; }
	}

	public class Sprite : Object { }
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class AudioClip : Object { }

	// A device: nothing is heard.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
	}

	// The art is missing, so every clip is a blank placeholder that plays until the next frame.
	public class Animation : Behaviour
	{
		string playing;
		int end;

		public void Play(string clipName)
		{
			playing = clipName;
			end = Time.frameCount + 1;
		}

		public void CrossFade(string clipName) { Play(clipName); }
		public void Stop() { playing = null; }
		public bool isPlaying { get { return playing != null && Time.frameCount < end; } }
		public bool IsPlaying(string clipName) { return isPlaying && playing == clipName; }
	}
}
