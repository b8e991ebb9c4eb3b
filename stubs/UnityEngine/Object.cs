// A stand-in for the Unity engine: objects, components and the player loop, without a renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine {
#pragma warning disable CS0660, CS0661
	public class Object {
		public string name;
		internal bool destroyed;

		/// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || b is null ? (a is null || a.destroyed) && (b is null || b.destroyed) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// Takes a game object and its children out of the loop and out of Find; any other object, such as a texture, is only marked destroyed.
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			if (!(obj is GameObject gameObject))
				return;
			foreach (GameObject g in gameObject.Hierarchy()) {
				g.destroyed = true;
				PlayerLoop.objects.Remove(g);
				PlayerLoop.components.RemoveAll(c => c.gameObject == g);
			}
			gameObject.transform.parent?.children.Remove(gameObject.transform);
			PlayerLoop.coroutines.RemoveAll(r => r.owner.gameObject.destroyed);
		}

		/// Keeps the object, with its children, when another scene loads.
		public static void DontDestroyOnLoad(Object target) {
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		/// The first live component of type T on an active object.
		public static T FindObjectOfType<T>() where T : Object {
			foreach (Component c in PlayerLoop.components)
				if (c is T found && c.gameObject.activeInHierarchy)
					return found;
			return null;
		}
	}
#pragma warning restore CS0660, CS0661

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public Transform transform { get; private set; }

		/// A Transform subtype among the components, such as RectTransform, takes the place of the plain Transform.
		public GameObject(string name = "New Game Object", params Type[] components) {
			this.name = name;
			PlayerLoop.objects.Add(this);
			Type transformType = Array.Find(components, typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
			transform = (Transform)AddComponent(transformType);
			foreach (Type type in components)
				if (type != transformType)
					AddComponent(type);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// Sends OnEnable or OnDisable to the awoken behaviours whose active state changes; coroutines of deactivated objects stop.
		public void SetActive(bool value) {
			if (active == value)
				return;
			List<GameObject> all = Hierarchy();
			bool[] before = all.Select(g => g.activeInHierarchy).ToArray();
			active = value;
			for (int i = 0; i < all.Count; i++)
				if (all[i].activeInHierarchy != before[i])
					foreach (Component c in all[i].components.ToArray())
						if (c is Behaviour b && b.awoken && b.enabled)
							b.Send(value ? "OnEnable" : "OnDisable");
			PlayerLoop.coroutines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// The new component gets Awake in the next frame, so the host sets its fields first, as a scene file would.
		public Component AddComponent(Type type) {
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			PlayerLoop.components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// Searches this object and its active descendants.
		public T[] GetComponentsInChildren<T>() => Hierarchy().Where(g => g == this || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		internal List<GameObject> Hierarchy() {
			List<GameObject> all = new List<GameObject> { this };
			foreach (Transform child in transform.children)
				all.AddRange(child.gameObject.Hierarchy());
			return all;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled {
			get => isEnabled;
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy)
					Send(value ? "OnEnable" : "OnDisable");
			}
		}

		/// Calls the engine message of that name, private or not, when the script has one.
		internal void Send(string message) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class MonoBehaviour : Behaviour {
		/// Runs the routine to its first yield at once; the player loop resumes it.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Step())
				PlayerLoop.coroutines.Add(coroutine);
			return coroutine;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;

		/// False once the routine has ended; otherwise waits for the next frame or for its WaitForSeconds.
		internal bool Step() {
			if (!routine.MoveNext())
				return false;
			resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			frame = PlayerLoop.frameCount;
			return true;
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	/// The host's side of the engine: it calls RunFrame once a frame.
	public static class PlayerLoop {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;

		/// Awake and OnEnable for new components, Start, Update, then the coroutines that are due.
		public static void RunFrame(float seconds) {
			frameCount++;
			Time.Advance(seconds);
			foreach (Behaviour b in Live().Where(b => !b.awoken)) {
				b.awoken = true;
				b.Send("Awake");
				if (b.enabled)
					b.Send("OnEnable");
			}
			foreach (Behaviour b in Live().Where(b => b.awoken && !b.started && b.enabled)) {
				b.started = true;
				b.Send("Start");
			}
			foreach (Behaviour b in Live().Where(b => b.started && b.enabled))
				b.Send("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.frame < frameCount && Time.time >= c.resumeAt && !c.Step())
					coroutines.Remove(c);
			Input.EndFrame();
		}

		/// Behaviours on active objects, checked one at a time, since a script may destroy or deactivate others.
		static IEnumerable<Behaviour> Live() {
			foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
				if (components.Contains(b) && b.gameObject.activeInHierarchy)
					yield return b;
		}

		/// Drops every object and all engine state, as a fresh start of the player.
		public static void Reset() {
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			frameCount = 0;
			Time.Reset();
			Input.EndFrame();
			PlayerPrefs.DeleteAll();
			SceneManager.Reset();
			EventSystem.current.pointersOverUI.Clear();
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Application.isPlaying = true;
		}
	}
}
