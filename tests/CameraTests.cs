/*
 * Drives the camera components with touches and fixed-length frames, then asserts on their fields.
 * potCamera builds the pot scene's rig and runs one frame. touch and twoFingers each set the
 * touches for one frame and run it, so each call is one step of input. turn reads how far the
 * pivot has spun in total. Further tests cover the nursery camera, a billboard and a background
 * that turns its children.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CameraTests : EngineTest {
	GameObject pivot;
	UIManager uiManager;
	Selector selector;

	/// <summary>
	/// The pot scene's camera rig: a pivot with the main camera as its child, 4 up and 9 back, looking at the pot.
	/// </summary>
	CameraViewSetter potCamera(bool orthographic = false, int environment = 0) {
		// With environment 3, the first test finds the max zoom at 35 instead of the 20 set below
		// and a zoom restriction of 6, so the environment changes these limits during the frame
		// that ends this method.
		add<DataPasser>().EnviromentNumber = environment;
		uiManager = add<UIManager>();
		selector = add<Selector>();
		add<SingToPlant>().singingDistance = 5;
		GameObject pot = new GameObject("Pot");
		// With the pivot at the origin, the camera sits at (0, 4, -9) in world space. Its view of
		// this point is (0, -3, 9), which is the direction the first test asserts.
		pot.transform.position = new Vector3(0, 1, 0);
		pivot = new GameObject("Pivot");
		GameObject cameraObject = new GameObject("Main Camera", typeof(Camera));
		cameraObject.GetComponent<Camera>().orthographic = orthographic;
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
		// Runs one frame so the rig has run once before a test reads it or drives it.
		frames();
		return view;
	}

	static void touch(float x, float y, TouchPhase phase) {
		Input.SetTouches(new Touch { position = new Vector2(x, y), phase = phase });
		frames();
	}

	/// <summary>
	/// Two fingers 3000 pixels apart that were together (spread), or together that were 3000 apart (pinch).
	/// </summary>
	static void twoFingers(bool spread, int count) {
		for (int i = 0; i < count; i++) {
			// For a spread, the fingers are at ±1500 with deltas of ±1500 outward, so last frame
			// both were at 0 and now they are 3000 apart. For a pinch, the fingers are at 0 with
			// deltas of ∓1500, so last frame they were at ±1500.
			float now = spread ? 1500 : 0, moved = spread ? 1500 : -1500;
			Input.SetTouches(new Touch { position = new Vector2(-now, 640), deltaPosition = new Vector2(-moved, 0), phase = TouchPhase.Moved },
				new Touch { position = new Vector2(now, 640), deltaPosition = new Vector2(moved, 0), phase = TouchPhase.Moved });
			frames();
		}
	}

	/// <summary>
	/// Measures the pivot's rotation from identity in degrees, which is its total spin since the
	/// rig was built.
	/// </summary>
	float turn => Quaternion.Angle(Quaternion.identity, pivot.transform.rotation);

	[Fact]
	public void Pot_camera_looks_at_the_pot_and_a_far_swipe_spins_the_pivot_about_world_up_until_friction_slows_it() {
		CameraViewSetter view = potCamera(environment: 3);
		Assert.True(view.transform.rotation * Vector3.forward == new Vector3(0, -3, 9).normalized);
		Assert.Equal(6, view.ZOOM_RESTRICTION);
		Assert.Equal(35, view.PERSP_MAX_ZOOM);
		// At zoom 9 restrictZoom leaves the target alone. After a spread drives the target to the
		// minimum 4, restrictZoom lifts it to the restriction 6.
		view.restrictZoom();
		Assert.Equal(9, view.zoomTarget);
		twoFingers(true, 1);
		Assert.Equal(4, view.zoomTarget);
		view.restrictZoom();
		Assert.Equal(6, view.zoomTarget);

		// A 400 px horizontal swipe near the top of the screen, far from the pot, so it turns the
		// pivot instead of dragging.
		touch(100, 1250, TouchPhase.Began);
		touch(300, 1250, TouchPhase.Moved);
		touch(500, 1250, TouchPhase.Ended);
		// The pivot still maps up to world up, so the swipe spun it only about that axis.
		Assert.True(pivot.transform.rotation * Vector3.up == Vector3.up);
		float released = turn;
		frames();
		float first = turn - released;
		frames();
		// After release the pivot keeps turning. Its second frame adds less than its first, which
		// shows friction slowing it.
		Assert.True(first > 0 && turn - released - first < first);
	}

	/// <summary>
	/// Only a touch near the pot with no UI under it drags. The same point over the UI, and points
	/// at the two vertical edges, turn the camera.
	/// </summary>
	[Theory]
	[InlineData(360, 540, false, CameraViewSetter.SwipeState.DRAG)]
	[InlineData(360, 640, true, CameraViewSetter.SwipeState.ROTATE)]
	[InlineData(360, 10, false, CameraViewSetter.SwipeState.ROTATE)]
	[InlineData(360, 1270, false, CameraViewSetter.SwipeState.ROTATE)]
	public void A_touch_near_the_pot_drags_and_one_far_from_it_off_the_plane_or_over_the_ui_turns(float x, float y, bool overUI, CameraViewSetter.SwipeState expected) {
		CameraViewSetter view = potCamera();
		// Marks pointer 0 as over the UI, so the touch below counts as a UI touch.
		if (overUI)
			EventSystem.current.pointersOverUI.Add(0);
		touch(x, y, TouchPhase.Began);
		Assert.Equal(expected, view.swipeState);
	}

	[Theory]
	[InlineData(false, UIManager.State.PRESELECTION, true)]
	[InlineData(true, UIManager.State.PRESELECTION, false)]
	[InlineData(false, UIManager.State.OPEN_MENU, false)]
	public void A_drag_moves_the_target_against_the_finger_within_5_units_and_recentres_unless_selected(bool selected, UIManager.State state, bool recentres) {
		CameraViewSetter view = potCamera();
		selector.selected = selected;
		uiManager.state = state;
		touch(360, 640, TouchPhase.Began);
		// Ten moves of 40 px to the right. The target moves left, against the finger, and its
		// distance is capped at 5 plus a float tolerance.
		for (int i = 1; i <= 10; i++)
			touch(360 + 40 * i, 640, TouchPhase.Moved);
		Assert.True(selector.isDragging);
		Assert.True(view.newTarget.x < -1 && view.newTarget.magnitude <= 5.0001f);
		touch(760, 640, TouchPhase.Ended);
		Assert.True(selector.wasDragging);
		Assert.Equal(recentres, view.newTarget == view.defaultTargetPos);
	}

	[Theory]
	[InlineData(false, 4, 20)]
	[InlineData(true, 1, 10)]
	public void Pinching_zooms_within_the_limits_of_the_projection_and_the_camera_eases_there(bool orthographic, float min, float max) {
		CameraViewSetter view = potCamera(orthographic);
		twoFingers(true, 3);
		Assert.Equal(min, view.zoomTarget);
		Assert.True(view.isZooming());
		// A single 0.2 s frame is long enough here for the zoom to settle. In perspective, zoom is
		// the camera's distance behind the pivot, the negated local z.
		frames(1, 0.2f);
		Assert.False(view.isZooming());
		Assert.Equal(min, orthographic ? Camera.main.orthographicSize : -view.transform.localPosition.z);
		twoFingers(false, 3);
		Assert.Equal(max, view.zoomTarget);
		// resetView(true) returns the zoom to the start value 9 and the target to its default.
		view.resetView(true);
		Assert.Equal((9, view.defaultTargetPos), (view.zoomTarget, view.newTarget));
	}

	[Fact]
	public void Nursery_camera_moves_to_the_selection_and_a_spread_lowers_the_field_of_view_to_its_limit() {
		GameObject cameraObject = new GameObject("Main Camera", typeof(Camera));
		CameraNurseryScroll scroll = cameraObject.AddComponent<CameraNurseryScroll>();
		scroll.lookTar = new GameObject("LookTarget").transform;
		scroll.scrollSpeed = 0.01f;
		scroll.zoomDistanceIn = 30;
		scroll.zoomDistanceOut = 60;
		scroll.targetFOV = 60;
		frames();
		// Selecting 12 with a zoom-in height of 3 puts the camera at x 16 and z 12, and the look
		// target at x 0 and z 12. With no encyclopedia entry, the new look height is 2.
		scroll.changeSelection(12, new PlantEncyclopedia { zoomInHeight = 3 });
		Assert.True(cameraObject.transform.position == new Vector3(16, cameraObject.transform.position.y, 12));
		Assert.True(scroll.lookTar.position == new Vector3(0, scroll.lookTar.position.y, 12));
		Assert.Equal(3, scroll.newlookTarY);
		twoFingers(true, 1);
		// One spread lowers the target field of view from 60 to the zoomDistanceIn of 30. After
		// that one frame the camera is still easing, between 31 and 59.
		Assert.Equal(30, scroll.targetFOV);
		Assert.InRange(scroll.cam.fieldOfView, 31, 59);
		scroll.changeSelection(4, null);
		Assert.Equal(2, scroll.newlookTarY);
	}

	[Fact]
	public void Billboard_faces_the_camera_on_creation_on_enable_and_every_frame() {
		Transform camera = new GameObject("Main Camera", typeof(Camera)).transform;
		camera.position = new Vector3(0, 0, -10);
		Transform board = add<Billboard>().transform;
		board.position = new Vector3(2, 1, 0);
		frames();
		// Facing means the board's forward points from the board to the camera.
		Assert.True(board.rotation * Vector3.forward == (camera.position - board.position).normalized);
		board.gameObject.SetActive(false);
		camera.position = new Vector3(10, 0, 0);
		// Re-enabling turns the board to the camera before any further frame runs.
		board.gameObject.SetActive(true);
		Assert.True(board.rotation * Vector3.forward == (camera.position - board.position).normalized);
		camera.position = new Vector3(0, 10, 5);
		frames();
		Assert.True(board.rotation * Vector3.forward == (camera.position - board.position).normalized);
	}

	[Fact]
	public void Background_turns_each_child_about_its_forward_axis_by_the_parents_turn() {
		Background background = add<Background>();
		Transform child = new GameObject("Cloud").transform;
		child.parent = background.transform;
		child.localRotation = Quaternion.AngleAxis(40, Vector3.up);
		// The parent starts at 10°. The first frame only records that, and the next frame turns
		// the parent 30° further.
		background.transform.localRotation = Quaternion.AngleAxis(10, Vector3.up);
		frames();
		// The first frame has no earlier rotation to turn from.
		Assert.True(Quaternion.Angle(child.localRotation, Quaternion.AngleAxis(40, Vector3.up)) < 0.1f);
		Quaternion before = child.localRotation;
		background.transform.localRotation = Quaternion.AngleAxis(40, Vector3.up);
		frames();
		Assert.True(Quaternion.Angle(child.localRotation, before * Quaternion.AngleAxis(30, Vector3.forward)) < 0.1f);
		// A turn about the child's own forward axis leaves its forward unchanged, so the child's
		// world forward still equals the parent's rotation of its old local forward.
		Assert.True(child.rotation * Vector3.forward == background.transform.rotation * (before * Vector3.forward));
	}
}
