// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members the game calls, and a player loop of fixed 1/60 s frames that the start advances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
	}

	public struct Color {
		public float r;
		public static Color red = new Color { r = 1 };
		public static Color black;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1920 here; Unity reports the real screen height.
		/// </summary>
		public static int height = 1920;
	}

	public static class Random {
		static System.Random random = new ();

		public static float Range (float min, float max) {
			return min + (float) random.NextDouble () * (max - min);
		}

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept only in memory for the process; Unity's PlayerPrefs are saved to disk.
		/// </summary>
		static Dictionary<string, int> ints = new ();

		public static int GetInt (string key, int defaultValue) {
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public class Object {
		public static void Destroy (Object obj) {
			// Only a GameObject can be destroyed here; destroying a component throws a cast error,
			// where Unity removes the component.
			PlayerLoop.doomed.Add ((GameObject) obj);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject) original;
			GameObject copy = new GameObject (source.name);
			PlayerLoop.objects.Add (copy);
			copy.transform.position = position;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					// Only the root's components are copied, shallowly; Unity also copies child
					// objects.
					copy.add ((Component) c.MemberwiseClone ());
				}
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public string name;
		public Transform transform;
		internal List<Component> components = new ();
		internal bool destroyed;
		bool active = true;

		// Joins the scene while it is built, as do copies by Instantiate; else it is an asset.
		public GameObject (string name) {
			this.name = name;
			if (PlayerLoop.building) {
				PlayerLoop.objects.Add (this);
			}
			transform = AddComponent<Transform> ();
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			return (T) add (new T ());
		}

		internal Component add (Component c) {
			c.gameObject = this;
			components.Add (c);
			// Awake runs even on an inactive object here; Unity waits until it becomes active.
			if (c is MonoBehaviour b && PlayerLoop.objects.Contains (this)) {
				b.call ("Awake");
			}
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return (T) components.Find (c => c is T);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
		public Transform parent;

		public IEnumerator GetEnumerator () {
			return PlayerLoop.objects.Where (o => o.transform.parent == this).Select (o => o.transform).GetEnumerator ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time) {
			PlayerLoop.invokes.Add ((this, methodName, PlayerLoop.frames + (int) Math.Round (time * 60)));
		}

		internal void call (string method) {
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}
	}

	public static class PlayerLoop {
		internal static bool building;
		internal static int frames;
		internal static List<GameObject> objects = new ();
		internal static List<GameObject> doomed = new ();
		internal static List<(MonoBehaviour behaviour, string method, int due)> invokes = new ();

		// Start before a behaviour's first Update; then tweens, due Invokes and Destroys.
		public static void frame () {
			frames++;
			foreach (GameObject go in objects.ToArray ()) {
				foreach (Component c in go.components) {
					// Start and Update run even when a behaviour's enabled is false; Unity skips
					// disabled behaviours.
					if (c is MonoBehaviour b && go.activeInHierarchy) {
						if (!b.started) {
							b.started = true;
							b.call ("Start");
						}
						b.call ("Update");
					}
				}
			}
			DG.Tweening.DOTween.update ();
			foreach (var i in invokes.FindAll (i => i.due <= frames)) {
				invokes.Remove (i);
				if (!i.behaviour.gameObject.destroyed) {
					i.behaviour.call (i.method);
				}
			}
			foreach (GameObject go in doomed) {
				go.destroyed = true;
				objects.Remove (go);
			}
			doomed.Clear ();
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
		public Color color;
	}

	public class Button : Behaviour {
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// Makes the scene's objects as Unity would from the scene file; the start sets it.
		public static Action builder;

		public static void LoadScene (string sceneName) {
			foreach (GameObject go in PlayerLoop.objects) {
				go.destroyed = true;
			}
			PlayerLoop.objects.Clear ();
			PlayerLoop.invokes.Clear ();
			PlayerLoop.building = true;
			// The new scene is built at once here; Unity finishes LoadScene on the next frame.
			builder ();
			PlayerLoop.building = false;
		}
	}
}
