// Stand-in for the Unity engine: only the members that the game's scripts call, so that they build
// and run under the .NET SDK. There is no renderer, physics or sound. The host drives it with
// MonoBehaviour.Frame, and sets Input's fields as a mouse would.
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform;

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent (string type)
		{
			return gameObject.GetComponent(type);
		}

		public void SendMessage (string methodName)
		{
			gameObject.SendMessage(methodName);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
		bool started;

		public void Invoke (string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}

		/// <summary>
		/// The host's frame step: for each enabled script on an active object, Start once, then
		/// Update, then the Invoke calls that have come due.
		/// </summary>
		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (!script.enabled || !script.gameObject.activeSelf)
				{
					continue;
				}
				if (!script.started)
				{
					script.started = true;
					script.Call("Start");
				}
				script.Call("Update");
				foreach (KeyValuePair<string, float> invoke in script.invokes.ToArray())
				{
					if (invoke.Value <= Time.time)
					{
						script.invokes.Remove(invoke);
						script.Call(invoke.Key);
					}
				}
			}
		}

		internal bool Call (string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (method == null)
			{
				return false;
			}
			method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			return true;
		}
	}

	public class GameObject : Object
	{
		static List<GameObject> all = new List<GameObject>();
		List<Component> components = new List<Component>();

		public string tag;
		public Transform transform;
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// Adds the component and, as the engine does, runs a new script's Awake at once.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.transform = transform ?? component as Transform;
			components.Add(component);
			MonoBehaviour script = component as MonoBehaviour;
			if (script != null)
			{
				MonoBehaviour.scripts.Add(script);
				script.Call("Awake");
			}
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent (System.Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public Component GetComponent (string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		/// <summary>
		/// Calls the named method, private ones included, on each script of this object.
		/// </summary>
		public void SendMessage (string methodName)
		{
			bool received = false;
			foreach (Component component in components)
			{
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null && script.Call(methodName))
				{
					received = true;
				}
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return all.Find(go => go.tag == tag);
		}
	}

	/// <summary>
	/// Position only: a child's position is its parent's plus its localPosition.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Color
	{
		public Color (float r, float g, float b, float a)
		{
		}
	}

	public static class Mathf
	{
		public static int CeilToInt (float f)
		{
			return (int)System.Math.Ceiling(f);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Draws nothing: there is no renderer.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere (Vector3 center, float radius)
		{
		}
	}

	/// <summary>
	/// Kept as key=value lines in PlayerPrefs.txt in the working directory, read at first use and
	/// written at each SetInt.
	/// </summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static int GetInt (string key)
		{
			int value;
			Load().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			Load()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(path, lines);
		}

		static Dictionary<string, int> Load ()
		{
			if (values == null)
			{
				values = new Dictionary<string, int>();
				foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
				{
					int split = line.LastIndexOf('=');
					values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
				}
			}
			return values;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Plays nothing: there is no sound device.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public void Play ()
		{
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
		}
	}

	public enum RigidbodyConstraints
	{
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class LineRenderer : Behaviour
	{
	}

	/// <summary>
	/// The host sets these fields as the mouse would: the button held, and its movement this frame.
	/// </summary>
	public static class Input
	{
		public static bool mouseButton;
		public static float mouseX;
		public static float mouseY;

		public static bool GetMouseButton (int button)
		{
			return mouseButton;
		}

		public static float GetAxis (string axisName)
		{
			return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
		}
	}
}
