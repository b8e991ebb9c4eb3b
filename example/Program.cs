// The engine's part, with the stand-in in stubs/: the build's scene list, the Pot scene set up as its scene file would,
// then the player loop fed with a swipe, frames with no touch and a press of the back key.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneManager.SetBuildScenes("Scene0", "Scene1", "Scene2", "PotSelection", "PlantSelection", "NameSelection", "Pot", "Nursery");
SceneManager.LoadScene("Pot");

// AddComponent leaves Awake to the next RunFrame, so every field set below is in place before any
// script wakes, as a scene file would have it.
GameObject game = new GameObject("Game");
game.AddComponent<DataPasser>();
AndroidSettings androidSettings = game.AddComponent<AndroidSettings>();
androidSettings.closeAppCanvas = new GameObject("CloseAppCanvas");
androidSettings.closeAppCanvas.transform.parent = game.transform;
// The close-app canvas starts hidden; each frame's printed line reports its active state.
androidSettings.closeAppCanvas.SetActive(false);

GameObject ui = new GameObject("UI");
UIManager uiManager = ui.AddComponent<UIManager>();
Selector selector = ui.AddComponent<Selector>();
ui.AddComponent<SingToPlant>().singingDistance = 3;
GameObject pot = new GameObject("Pot");
pot.transform.position = new Vector3(0, 1, 0);

GameObject pivot = new GameObject("CameraPivot");
// Camera.main returns the first enabled camera on an active object, which here is this one.
GameObject cameraObject = new GameObject("Main Camera", typeof(Camera));
// The pivot sits at the origin, so the camera's local offset is also its world position, and
// turning the pivot swings the camera around it.
cameraObject.transform.parent = pivot.transform;
cameraObject.transform.localPosition = new Vector3(0, 4, -9);
CameraViewSetter view = cameraObject.AddComponent<CameraViewSetter>();
view.target = pot;
view.uiManager = uiManager;
view.selector = selector;
view.speedMod = 100;
view.friction = 0.5f;
view.PERSP_MIN_ZOOM = 4;
view.PERSP_MAX_ZOOM = 20;
view.PERSP_START_ZOOM = 9;

GameObject plantParent = new GameObject("Plants");
foreach (string plantName in new[] { "Fern", "Ivy" }) {
	GameObject plantObject = new GameObject(plantName);
	plantObject.transform.parent = plantParent.transform;
	Plant plant = plantObject.AddComponent<Plant>();
	plant.scientificName = plantName;
	plant.water = 50;
}
RestartPotConfirmation restart = ui.AddComponent<RestartPotConfirmation>();
restart.plantParent = plantParent;
restart.button = new GameObject("RestartButton");
restart.rest = new GameObject("RestartConfirmation");
restart.background = new GameObject("RestartBackground").AddComponent<Image>();
DoActionWhenAllPlantsAreSated sated = ui.AddComponent<DoActionWhenAllPlantsAreSated>();
sated.plantParent = plantParent;
sated.action = new UnityEngine.Events.UnityEvent();
sated.action.AddListener(() => Console.WriteLine("  action: all plants are sated"));

// A swipe across the top of the screen, far from the pot, then its release.
Touch swipe = new Touch { position = new Vector2(100, 1200) };
for (int i = 0; i < 5; i++) {
	// i = 0 is Began, i = 4 is Ended and 1 to 3 are Moved; x rises before each frame, giving 220,
	// 340, 460, 580 and 700, all inside the default 720-pixel width.
	swipe.phase = i == 0 ? TouchPhase.Began : i == 4 ? TouchPhase.Ended : TouchPhase.Moved;
	swipe.position.x += 120;
	frame("swipe " + swipe.phase, swipe);
}
for (int i = 0; i < 4; i++)
	frame("no touch");
// The press lasts one frame, because RunFrame ends with Input.EndFrame, which clears keys and
// touches.
Input.PressKey(KeyCode.Escape);
frame("Escape");

void frame(string what, params Touch[] touches) {
	Input.SetTouches(touches);
	PlayerLoop.RunFrame(0.1f);
	// This is the pivot's heading about the y axis: atan2(x, z) in degrees, moved into 0..360, so
	// facing +x gives 90.0 and facing +z gives 0.0.
	Vector3 facing = pivot.transform.rotation * Vector3.forward;
	Console.WriteLine($"{what}: pivot faces {(Math.Atan2(facing.x, facing.z) * 180 / Math.PI + 360) % 360:F1} degrees, "
		+ $"restart button {(restart.button.activeSelf ? "shown" : "hidden")}, close-app prompt {(androidSettings.closeAppCanvas.activeSelf ? "shown" : "hidden")}");
}
