using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh with the game's scene list and builds its scene as a scene file would.
/// </summary>
public abstract class EngineTest {
	protected EngineTest() {
		PlayerLoop.Reset();
		SceneManager.SetBuildScenes("Scene0", "Scene1", "Scene2", "PotSelection", "PlantSelection", "NameSelection", "Pot", "Nursery");
	}

	protected static T add<T>(GameObject parent = null) where T : Component {
		GameObject gameObject = new GameObject(typeof(T).Name);
		gameObject.transform.parent = parent?.transform;
		return gameObject.AddComponent<T>();
	}

	protected static void frames(int count = 1, float seconds = 0.1f) {
		for (int i = 0; i < count; i++)
			PlayerLoop.RunFrame(seconds);
	}

	protected static void press(KeyCode key) {
		Input.PressKey(key);
		frames();
	}

	protected static string scene => SceneManager.GetActiveScene().name;
}
