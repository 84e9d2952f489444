// Stand-in for the Unity engine's object model and frame loop (UnityEngine): objects and
// components, Awake/Start/Update, coroutines, Invoke, SendMessage, scenes, PlayerPrefs, Resources,
// Input, Time and Application. Only what the game's scripts call, plus Engine, through which the
// host builds scenes and drives the frames. Nothing is rendered, played or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed, doomed;

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Takes effect at the end of the frame; the object is no longer found from now on.</summary>
		public static void Destroy(GameObject go) {
			go.doomed = true;
			Engine.doomed.Add(go);
		}

		public static void DestroyImmediate(GameObject go) { Engine.Remove(go); }

		public static Object FindObjectOfType(Type type) {
			return Engine.Live.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Wake(this);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() {
			T own = GetComponent<T>();
			return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value); }

		public static GameObject Find(string name) { return Engine.Live.FirstOrDefault(go => go.name == name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live.Where(go => go.tag == tag).ToArray(); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live.FirstOrDefault(go => go.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		public static void print(object message) { Console.WriteLine(message); }

		/// <summary>Runs the routine up to its first yield; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}

		public void Invoke(string methodName, float time) {
			StartCoroutine(Later(methodName, time));
		}

		IEnumerator Later(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float time;
		internal bool done;

		internal void Resume() {
			try {
				done = !routine.MoveNext();
			} catch (Exception e) {
				Console.Error.WriteLine(e);
				done = true;
			}
			// Both a WaitForSeconds and a null wait at least for the next frame.
			frame = Engine.frame + 1;
			time = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
		}
	}

	/// <summary>The host's side of the engine: scenes, frames and key presses.</summary>
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string activeScene, pendingScene;
		internal static int frame;
		internal static bool building;

		/// <summary>The scene's objects that are active and not being destroyed.</summary>
		public static IEnumerable<GameObject> Live { get { return objects.Where(go => !go.doomed && go.activeInHierarchy).ToList(); } }

		/// <summary>Runs the builder registered under name and wakes the whole scene once it is built.</summary>
		public static void Open(string name) {
			foreach (GameObject go in objects.ToList())
				Remove(go);
			coroutines.Clear();
			pendingScene = null;
			quit = false;
			activeScene = name;
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject go in objects.ToList())
				Wake(go);
		}

		public static void Press(KeyCode key) { keys.Add(key); }

		/// <summary>
		/// One frame of dt seconds: Start, the host's input (as the UI's event system handles a click),
		/// Update, due coroutines, then destruction and scene loads.
		/// </summary>
		public static void Step(float dt, Action input = null) {
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = Live.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && b) {
					b.started = true;
					Call(b, "Start");
				}
			input?.Invoke();
			foreach (MonoBehaviour b in behaviours)
				if (b && b.gameObject.activeInHierarchy)
					Call(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner && frame >= c.frame && Time.time >= c.time)
					c.Resume();
			coroutines.RemoveAll(c => c.done || !c.owner);
			keys.Clear();
			foreach (GameObject go in doomed.ToList())
				Remove(go);
			doomed.Clear();
			if (pendingScene != null)
				Open(pendingScene);
		}

		internal static void Remove(GameObject go) {
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			go.transform.children.ToList().ForEach(c => Remove(c.gameObject));
			objects.Remove(go);
		}

		/// <summary>Awake for each behaviour of an active object, and of its children, that has not had it.</summary>
		internal static void Wake(GameObject go) {
			if (building || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>().Where(b => !b.awake)) {
				b.awake = true;
				Call(b, "Awake");
			}
			go.transform.children.ForEach(c => Wake(c.gameObject));
		}

		/// <summary>Calls the method of that name on every script of the object, as SendMessage does.</summary>
		public static void Send(GameObject go, string methodName, params object[] args) {
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				Call(b, methodName, args);
		}

		/// <summary>Calls a method by name; missing arguments are passed as null. An exception is printed, as Unity logs it.</summary>
		internal static void Call(MonoBehaviour b, string methodName, params object[] args) {
			MethodInfo method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			object[] values = new object[method.GetParameters().Length];
			Array.Copy(args, values, Math.Min(args.Length, values.Length));
			try {
				method.Invoke(b, values);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { Escape, P }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Application {
		public static string bundleIdentifier;
		public static void Quit() { Engine.quit = true; }
		/// <summary>There is no browser here: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	/// <summary>Kept in a file beside the binaries, so the values last from one launch to the next.</summary>
	public static class PlayerPrefs {
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		static readonly Dictionary<string, string> prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

		static void Set(string key, string value) {
			prefs[key] = value;
			File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}

		// Each value is stored behind its type's letter, so a key read as the other type gives the default.
		static string Get(string key, char type) { return prefs.TryGetValue(key, out string v) && v[0] == type ? v.Substring(1) : null; }
		public static int GetInt(string key) { return int.Parse(Get(key, 'i') ?? "0"); }
		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static string GetString(string key) { return Get(key, 's') ?? ""; }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		public static void DeleteAll() {
			prefs.Clear();
			File.Delete(file);
		}
	}

	/// <summary>Loads from the Resources folder beside the binaries: an .xml as a TextAsset, a .png as a Texture2D.</summary>
	public static class Resources {
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".xml"))
				return new TextAsset { name = name, text = File.ReadAllText(file + ".xml") };
			if (File.Exists(file + ".png"))
				return new Texture2D { name = name };
			return null;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void LoadScene(string name) { Engine.pendingScene = name; }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
