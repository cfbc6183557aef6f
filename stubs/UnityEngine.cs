/*
 * Stand-in for the Unity engine (namespace UnityEngine), not Unity itself: game objects and the
 * components the game scripts use, input, time, resources and player preferences, with only the
 * members the scripts call. Engine is the stand-in's own door for the host: it holds the scene,
 * runs a frame (Start, FixedUpdate, a physics step, Update, LateUpdate, animations) and calls the
 * scripts' magic methods by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;
}

public class GameObject : Object {
	public bool active = true;
	public readonly Transform transform;
	private readonly List<Component> components = new List<Component>();
	private readonly List<GameObject> children = new List<GameObject>();

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public GameObject(string name, GameObject parent) : this(name) {
		parent.children.Add(this);
	}

	public static GameObject Find(string name) {
		return Engine.objects.Find(o => o.active && o.name == name);
	}

	public void SetActiveRecursively(bool state) {
		active = state;
		foreach (GameObject child in children) {
			child.SetActiveRecursively(state);
		}
	}

	/// <summary>
	/// A script's Awake runs as it is added.
	/// </summary>
	public T AddComponent<T>() where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		components.Add(component);
		Engine.Call(component, "Awake", null);
		return component;
	}

	public T GetComponent<T>() where T : Component {
		foreach (Component component in components) {
			if (component is T) {
				return (T)component;
			}
		}
		return null;
	}

	internal List<Component> Components() { return new List<Component>(components); }

	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	public GUIText guiText { get { return GetComponent<GUIText>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }

	/// <summary>
	/// Calls the named method, private ones too, on each of this object's scripts that has it.
	/// </summary>
	public void SendMessage(string methodName, SendMessageOptions options) {
		SendMessage(methodName, null, options);
	}

	internal void SendMessage(string methodName, object value, SendMessageOptions options) {
		bool received = false;
		foreach (Component component in Components()) {
			received |= Engine.Call(component, methodName, value);
		}
		if (!received && options == SendMessageOptions.RequireReceiver) {
			Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}
}

public class Component : Object {
	public GameObject gameObject;

	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	public GUIText guiText { get { return gameObject.guiText; } }
	public AudioSource audio { get { return gameObject.audio; } }

	public void SendMessage(string methodName, SendMessageOptions options) {
		gameObject.SendMessage(methodName, options);
	}
}

public class MonoBehaviour : Component {
	internal bool started;

	public static void print(object message) {
		Console.Error.WriteLine(message);
	}
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation = new Quaternion(0, 0, 0, 1);

	public void Rotate(float xAngle, float yAngle, float zAngle) {
		rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
	}
}

public class Texture : Object {}

public class Texture2D : Texture {}

public class Font : Object {}

public class AudioClip : Object {}

public class Material {
	public Texture mainTexture;
	public Vector2 mainTextureOffset;
}

public struct Bounds {
	public Vector3 center;
	public Vector3 size;

	public Vector3 extents { get { return size * 0.5f; } }

	public bool Intersects(Bounds other) {
		Vector3 gap = center - other.center;
		Vector3 reach = extents + other.extents;
		return Math.Abs(gap.x) <= reach.x && Math.Abs(gap.y) <= reach.y && Math.Abs(gap.z) <= reach.z;
	}
}

/// <summary>
/// Its bounds are centred on the object; size is the scene's.
/// </summary>
public class Renderer : Component {
	public Material material = new Material();
	public Vector3 size;

	public Bounds bounds { get { return new Bounds { center = transform.position, size = size }; } }
}

/// <summary>
/// Mass 1: forces added between two physics steps change the velocity by force times the step.
/// </summary>
public class Rigidbody : Component {
	public bool isKinematic;
	public Vector3 velocity;
	internal Vector3 force;
	internal readonly List<GameObject> touching = new List<GameObject>();

	public void AddForce(Vector3 force) {
		this.force = this.force + force;
	}
}

public class Camera : Component {
	public float fieldOfView = 60f;
}

public class GUITexture : Component {
	public Color color = new Color(0.5f, 0.5f, 0.5f, 1f);
	public Texture texture;
	public Rect pixelInset;
}

public class GUIText : Component {
	public string text = "";
	public Font font;
}

public class AudioSource : Component {
	public AudioClip clip;
	public bool isPlaying;

	public void Play() {
		isPlaying = true;
	}
}

/// <summary>
/// Each clip lasts a fixed length; Play sends startAnimation, and endAnimation when that has run.
/// </summary>
public class Animation : Component {
	public const float length = 1f;
	public bool isPlaying;
	internal float left;

	public void Play() {
		isPlaying = true;
		left = length;
		gameObject.SendMessage("startAnimation", null, SendMessageOptions.DontRequireReceiver);
	}

	public void Stop() {
		isPlaying = false;
	}
}

public class Collision {
	public GameObject gameObject;
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public enum KeyCode { None, Escape }

public struct Touch {
	public int fingerId;
	public Vector2 position;
	public TouchPhase phase;
}

/// <summary>
/// What the host sets for the frame: the touches, and a key that is down for this frame alone.
/// </summary>
public static class Input {
	public static bool multiTouchEnabled = true;
	public static Touch[] touches = new Touch[0];
	public static KeyCode keyDown = KeyCode.None;

	public static int touchCount { get { return touches.Length; } }

	public static bool GetKeyDown(KeyCode key) {
		return key == keyDown;
	}
}

public struct Resolution {
	public int width;
	public int height;
}

public static class Screen {
	public static Resolution currentResolution = new Resolution { width = 480, height = 800 };
}

public static class Time {
	public static float time;
	public static float deltaTime = Engine.step;
}

public static class Random {
	private static System.Random random = new System.Random();

	public static int seed { set { random = new System.Random(value); } }

	public static float value { get { return (float)random.NextDouble(); } }
}

/// <summary>
/// Values last for the run.
/// </summary>
public static class PlayerPrefs {
	private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

	public static int GetInt(string key, int defaultValue) {
		int value;
		return ints.TryGetValue(key, out value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value) {
		ints[key] = value;
	}

	public static void DeleteAll() {
		ints.Clear();
	}
}

/// <summary>
/// Finds a file under the Resources folder beside the program by its path without extension: a
/// .ttf file gives a Font, any other a Texture2D, named after the file; null where there is none.
/// </summary>
public static class Resources {
	public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

	public static Object Load(string path) {
		return Load(path, typeof(Object));
	}

	public static Object Load(string path, Type type) {
		string folder = Path.Combine(root, Path.GetDirectoryName(path));
		if (!Directory.Exists(folder)) {
			return null;
		}
		foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*")) {
			Object asset = Path.GetExtension(file) == ".ttf" ? new Font() : new Texture2D();
			asset.name = Path.GetFileNameWithoutExtension(file);
			return type.IsInstanceOfType(asset) ? asset : null;
		}
		return null;
	}
}

/// <summary>
/// The host's side of the stand-in: the scene's objects and the frame loop, a fixed step a frame.
/// </summary>
public static class Engine {
	public const float step = 0.02f;
	public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
	internal static readonly List<GameObject> objects = new List<GameObject>();

	/// <summary>
	/// Empties the scene, the input, the clock and the player preferences.
	/// </summary>
	public static void Reset() {
		objects.Clear();
		Input.touches = new Touch[0];
		Input.keyDown = KeyCode.None;
		Time.time = 0;
		PlayerPrefs.DeleteAll();
	}

	public static void Frame() {
		foreach (MonoBehaviour script in Scripts()) {
			if (!script.started && script.gameObject.active) {
				script.started = true;
				Call(script, "Start", null);
			}
		}
		Each("FixedUpdate");
		Physics();
		Each("Update");
		Each("LateUpdate");
		foreach (GameObject o in ActiveObjects()) {
			Animation animation = o.animation;
			if (animation != null && animation.isPlaying && (animation.left -= step) <= 0) {
				animation.isPlaying = false;
				o.SendMessage("endAnimation", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		Time.time += step;
		Input.keyDown = KeyCode.None;
	}

	private static List<GameObject> ActiveObjects() {
		return objects.FindAll(o => o.active);
	}

	private static List<MonoBehaviour> Scripts() {
		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		foreach (GameObject o in ActiveObjects()) {
			foreach (Component component in o.Components()) {
				if (component is MonoBehaviour) {
					scripts.Add((MonoBehaviour)component);
				}
			}
		}
		return scripts;
	}

	private static void Each(string method) {
		foreach (MonoBehaviour script in Scripts()) {
			if (script.gameObject.active) {
				Call(script, method, null);
			}
		}
	}

	/// <summary>
	/// Moves each falling body under gravity and the forces added to it, then tells each object
	/// whose bounds it has just entered, and the body itself, through OnCollisionEnter.
	/// </summary>
	private static void Physics() {
		foreach (GameObject o in ActiveObjects()) {
			Rigidbody body = o.rigidbody;
			if (body == null || body.isKinematic) {
				continue;
			}
			body.velocity = body.velocity + (gravity + body.force) * step;
			body.force = Vector3.zero;
			o.transform.position = o.transform.position + body.velocity * step;
			foreach (GameObject other in ActiveObjects()) {
				Renderer renderer = other.renderer;
				bool inside = other != o && renderer != null && renderer.size.magnitude > 0 && o.renderer.bounds.Intersects(renderer.bounds);
				if (inside && !body.touching.Contains(other)) {
					body.touching.Add(other);
					other.SendMessage("OnCollisionEnter", new Collision { gameObject = o }, SendMessageOptions.DontRequireReceiver);
					o.SendMessage("OnCollisionEnter", new Collision { gameObject = other }, SendMessageOptions.DontRequireReceiver);
				} else if (!inside) {
					body.touching.Remove(other);
				}
			}
		}
	}

	/// <summary>
	/// Calls a script's method by name, private ones too, with value when the method takes one;
	/// false when the component has no such method.
	/// </summary>
	internal static bool Call(Component component, string name, object value) {
		if (!(component is MonoBehaviour)) {
			return false;
		}
		MethodInfo method = component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method == null) {
			return false;
		}
		method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new object[] { value }, null);
		return true;
	}
}

}
