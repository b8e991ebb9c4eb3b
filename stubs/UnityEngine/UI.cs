// A stand-in for the Unity engine: UI components, events, the event system and scene loading. Scene files are not
// read: loading a scene clears it, and the host builds it as its scene file would.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Text : MonoBehaviour {
		public string text = "";
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent {
		UnityAction listeners;
		public void AddListener(UnityAction call) => listeners += call;
		public void Invoke() => listeners?.Invoke();
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem {
		public static EventSystem current { get; } = new EventSystem();

		/// The host marks the touches that are over the UI.
		public readonly HashSet<int> pointersOverUI = new HashSet<int>();

		public bool IsPointerOverGameObject(int pointerId) => pointersOverUI.Contains(pointerId);
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager {
		static string[] buildScenes = new string[0];
		static Scene active;

		/// The host gives the build's scene list, as the build settings would.
		public static void SetBuildScenes(params string[] names) => buildScenes = names;

		public static Scene GetActiveScene() => active;

		public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(buildScenes, sceneName));

		/// Destroys every object that DontDestroyOnLoad does not keep and starts the scene empty.
		public static void LoadScene(int sceneBuildIndex) {
			if (sceneBuildIndex < 0 || sceneBuildIndex >= buildScenes.Length) {
				Debug.Log("Scene " + sceneBuildIndex + " is not in the build's scene list");
				return;
			}
			foreach (GameObject g in PlayerLoop.objects.ToArray())
				if (g.transform.parent == null && !g.kept)
					Object.Destroy(g);
			active = new Scene { name = buildScenes[sceneBuildIndex], buildIndex = sceneBuildIndex };
			Time.timeSinceLevelLoad = 0;
		}

		internal static void Reset() => active = new Scene { buildIndex = -1 };
	}
}
