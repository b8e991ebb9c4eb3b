/*
 * Drives a camera that orbits a parent pivot from touch input. One finger either drags the pivot
 * across a horizontal plane or spins it about its up axis, and two fingers pinch to zoom. Update
 * sorts a touch into drag or rotate when it begins, applies that gesture while it moves, and lets
 * rotation coast with friction after release. Every frame it then eases the pivot toward newTarget
 * and the camera's distance or orthographic size toward zoomTarget. The public methods let UI code
 * toggle drag and zoom, raise the zoom floor and reset the view. The component also sets flags on
 * a Selector and calls its beginDrag and endDrag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraViewSetter : MonoBehaviour {
	public GameObject target;
	public UIManager uiManager;
	public Vector3 defaultTargetPos;

	public bool zoomActive = true;
	public bool zoomRestricted = false;
	public GameObject plantParent;

	public Selector selector;

	/// <summary>
	/// For a perspective camera this is the distance behind the pivot along local -z. For an
	/// orthographic camera it is the orthographicSize.
	/// </summary>
	public float zoomTarget = 6.5f;
	/// <summary>
	/// The coasting factor is 1-(1-friction)*deltaTime. With friction 1 the spin never slows; with
	/// friction 0.5 at deltaTime 0.02, speed is multiplied by 0.99 each frame.
	/// </summary>
	public float friction = 1f;
	public float speedMod = 0.01f;
	public float minSpeed = 0.01f;

	//zoom settings
	public float SCROLL_SPEED = 3f;
	/// <summary>
	/// These orthographic limits clamp pinch zoom. The PERSP_ values play the same role for a
	/// perspective camera.
	/// </summary>
	public float MAX_ZOOM = 10f;
	public float MIN_ZOOM = 1f;
	public float PINCH_SPEED = 0.01f;

	//Perspective cam Settings
	public float PERSP_MAX_ZOOM;
	public float PERSP_MIN_ZOOM;
	public float PERSP_START_ZOOM;
	public float PERSP_ZOOM_SPEED;
	/// <summary>
	/// Start sets this to the SingToPlant singing distance plus one. restrictZoom lifts zoomTarget
	/// to at least this value.
	/// </summary>
	public float ZOOM_RESTRICTION;

	//interaction settings
	public float TAP_TIME = 0.1f;

	//hidden variables
	public Vector3 newTarget { get; private set; }
	/// <summary>
	/// When false, a touch that begins near the origin sets no swipe state, so the touch neither
	/// drags nor rotates.
	/// </summary>
	private bool dragActive = true;
	/// <summary>
	/// Set by resetViewPosition(true). It makes Update add a faster ease and snap to the target
	/// once close enough.
	/// </summary>
	private bool quickly = false;
	Vector3 dragPos, newDragPos;
	/// <summary>
	/// Vector3.down is used as the marker for no plane hit this frame.
	/// </summary>
	Vector3 mouseHoverPos;
	//Prime drag variables
	public SwipeState swipeState { get; private set; }
	Quaternion moveTo;

	//Auto rotate variables
	float swipe_StartX, swipe_EndX;
	float swipe_StartTime;
	float rotSpeed;

	/// <summary>
	/// This is a horizontal plane at height 1 facing up; touch rays are projected onto it.
	/// </summary>
	Plane xzPlane;

	void Start () {
		xzPlane = new Plane(Vector3.up, new Vector3(0,1,0));
		swipeState = SwipeState.NONE;
		
		if(!Camera.main.orthographic){
			zoomTarget = PERSP_START_ZOOM;
		}

		//Initialize newTarget from current view
		defaultTargetPos = newTarget = target.transform.position;
		transform.LookAt(target.transform.position);
		// A SingToPlant must be in the scene, or reading its field throws at start.
		ZOOM_RESTRICTION = FindObjectOfType<SingToPlant>().singingDistance+1;

		DataPasser dp = FindObjectOfType<DataPasser>();
		// Environment number 3 widens the perspective zoom-out limit to 35.
		if(dp != null && dp.EnviromentNumber == 3)
			PERSP_MAX_ZOOM = 35;
	}

	public void activateDrag(){
		dragActive = true;
	}
	
	public void deActiveDrag(){
		dragActive = false;
	}
	
	public void activateZoom(){
		zoomActive = true;
	}
	
	public void deactivateZoom(){
		zoomActive = false;
	}

	/// <summary>
	/// This applies the floor immediately by pushing a closer zoomTarget out to the limit.
	/// </summary>
	public void restrictZoom(){
		if(zoomTarget < ZOOM_RESTRICTION)
			zoomTarget = ZOOM_RESTRICTION;
		zoomRestricted = true;
	}

	public void freeZoom(){
		zoomRestricted = false;
	}

	public void resetView(bool QUICKLY = false){
		resetViewPosition(QUICKLY);
		resetZoom();
	}

	public void resetViewPosition(bool QUICKLY = false){
		quickly = QUICKLY;
		newTarget = defaultTargetPos;
	}

	public void resetZoom(){
		zoomTarget = PERSP_START_ZOOM;
	}

	public void setViewPosition(Vector3 newP){
		newTarget = newP;
	}
	
	void Update () {
		// At a time scale of 0.1 or below, such as when paused, no input is read and no easing is
		// done.
		if(Time.timeScale > 0.1f){
			mouseHoverPos = Vector3.down;
			// Touches are ignored while the on-screen keyboard shows, so those frames take the
			// release path below.
			if (!TouchScreenKeyboard.visible && Input.touchCount > 0) {
				if(Input.GetTouch(0).phase != TouchPhase.Ended){
					// A touch is projected onto the plane only if it is not over UI, unless the
					// selector is mid-drag or was dragging or rotating. This lets a gesture carry
					// on over UI.
					if(Input.touchCount == 1){
						/// Project mousePosition onto xzPlane
						if(!EventSystem.current.IsPointerOverGameObject(0) || selector.isDragging || selector.wasDragging || selector.wasRotating){
							Ray cameraRay = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
							float rayLength;
							if (xzPlane.Raycast(cameraRay, out rayLength)) {
								mouseHoverPos = cameraRay.GetPoint(rayLength);
							}
						}
					}

					/// Zoom
					if(zoomActive && Input.touchCount == 2){
						// Store both touches.
						Touch touchZero = Input.GetTouch (0);
						Touch touchOne = Input.GetTouch (1);
						
						// Find the position in the previous frame of each touch.
						Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
						Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
						
						// Find the magnitude of the vector (the distance) between the touches in each frame.
						float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
						float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
						
						// Find the difference in the distances between each frame.
						float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

						// The difference is positive when the fingers close, which raises
						// zoomTarget and zooms out. For example, fingers going from 300 to 280 px
						// apart give 20, and 20*0.01*0.02 adds 0.004.
						if(Camera.main.orthographic){
							zoomTarget += deltaMagnitudeDiff * PINCH_SPEED * Time.deltaTime;
							if(zoomTarget < MIN_ZOOM)
								zoomTarget = MIN_ZOOM;
							if(zoomTarget > MAX_ZOOM)
								zoomTarget = MAX_ZOOM;
						}else{
							// Perspective zoom uses ten times the rate, so the same pinch adds
							// 0.04.
							zoomTarget += deltaMagnitudeDiff * PINCH_SPEED * 10 * Time.deltaTime;
							if(zoomTarget < PERSP_MIN_ZOOM)
								zoomTarget = PERSP_MIN_ZOOM;
							if(zoomTarget > PERSP_MAX_ZOOM)
								zoomTarget = PERSP_MAX_ZOOM;
						}
					}

					/// Swipe Interpretation
					if(Input.GetTouch(0).phase == TouchPhase.Began){
						///initialize swipe mode
						if(mouseHoverPos != Vector3.down ){
							dragPos = mouseHoverPos;
							// A plane hit within √10 (about 3.16) units of the world origin starts
							// a drag, if dragging is allowed. A farther hit, or no hit at all,
							// starts a rotation.
							if(dragPos.sqrMagnitude <= 10f){
								if(dragActive)
									swipeState = SwipeState.DRAG;
							}else{
								swipeState = SwipeState.ROTATE;
							}
						}else{
							swipeState = SwipeState.ROTATE;
						}

						swipe_StartTime = Time.timeSinceLevelLoad;
						switch(swipeState){
						case SwipeState.ROTATE:
							// The start X is normalized to 0–1 by screen width, so swipe speed
							// does not depend on resolution.
							swipe_StartX = Input.GetTouch(0).position.x/Screen.width;
							rotSpeed = 0;
							break;
						case SwipeState.DRAG:
							rotSpeed = 0;
							break;
						}
					}else if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary){
						switch(swipeState){
						case SwipeState.ROTATE:
							swipe_EndX = Input.GetTouch(0).position.x/Screen.width;
							// The new sample is averaged with the last speed to smooth it. For
							// example, a last speed of 10 with dx 0.05, speedMod 1 and dt 0.02
							// gives (10+2.5)/2 = 6.25.
							rotSpeed =(rotSpeed+((swipe_EndX - swipe_StartX)*speedMod)/Time.deltaTime)/2;
							swipe_StartX = swipe_EndX;
							// Spin is limited to 400 degrees per second in either direction.
							rotSpeed = Mathf.Clamp(rotSpeed, -400, 400);
							// World up is converted into the parent's local axes, so the spin
							// stays about the vertical even if the parent is tilted.
							transform.parent.Rotate(transform.parent.InverseTransformDirection(Vector3.up), rotSpeed*Time.deltaTime);

							//Using Input.GetTouch(0).deltaPosition.magnitude to detect if there is still a drag was not working on android.
							if(Time.timeSinceLevelLoad - swipe_StartTime > TAP_TIME){
								selector.wasRotating = true;
							}
							break;
						case SwipeState.DRAG:
							// The target moves opposite to the finger by a factor of 1.75, so the
							// scene appears to follow the finger. This is skipped while
							// replenishing or when there is no plane hit.
							if(!uiManager.isReplenishing() && mouseHoverPos != Vector3.down){
								newDragPos = mouseHoverPos;
								newTarget = transform.parent.position;
								newTarget -= (newDragPos - dragPos)*1.75f;
							}
							// After TAP_TIME, beginDrag is called on every moving frame. Before
							// that, the pivot gets an extra ease on top of the one at the end of
							// Update.
							if(Time.timeSinceLevelLoad - swipe_StartTime > TAP_TIME){
								selector.beginDrag();
							}else{
								transform.parent.position = new Vector3(Mathf.Lerp (transform.parent.position.x, newTarget.x, Time.deltaTime*1.5f), Mathf.Lerp(transform.parent.position.y, (defaultTargetPos.y+newTarget.y)/2, Time.deltaTime*.5f), Mathf.Lerp (transform.parent.position.z, newTarget.z, Time.deltaTime*1.5f));
							}
							break;
						}
					}
				}else{
					// Ending a drag resets the view only when the UI allows selection and no plant
					// is selected.
					if(swipeState == SwipeState.DRAG){
						selector.endDrag();
						if(uiManager.selectable() && !selector.selected)
							resetViewPosition();
					}
					
					//moving along with Time.timeSinceLevelLoad, because android doesnt detect Time.deltaTime on mouse button release
					if(swipeState == SwipeState.ROTATE && Time.timeSinceLevelLoad - swipe_StartTime > TAP_TIME){
						selector.wasRotating = true;
					}
					
					swipeState = SwipeState.NONE;
					//spin the view
					if(Mathf.Abs(rotSpeed) > minSpeed){
						// The decay applies only while the speed is above minSpeed. Speeds at or
						// below minSpeed are left as they are and keep turning the view.
						rotSpeed *= 1-(1-friction)*Time.deltaTime;
					}
					transform.parent.Rotate(transform.parent.InverseTransformDirection(Vector3.up), rotSpeed*Time.deltaTime);
				}
			}else{
				if(swipeState == SwipeState.DRAG){
					selector.endDrag();
					if(uiManager.selectable() && !selector.selected)
						resetViewPosition();
				}
				
				//moving along with Time.timeSinceLevelLoad, because android doesnt detect Time.deltaTime on mouse button release
				if(swipeState == SwipeState.ROTATE && Time.timeSinceLevelLoad - swipe_StartTime > TAP_TIME){
					selector.wasRotating = true;
				}
				
				swipeState = SwipeState.NONE;
				//spin the view
				if(Mathf.Abs(rotSpeed) > minSpeed){
					rotSpeed *= 1-(1-friction)*Time.deltaTime;
				}
				transform.parent.Rotate(transform.parent.InverseTransformDirection(Vector3.up), rotSpeed*Time.deltaTime);
			}

			
			// The target is kept within radius 5 of the world origin. For example, (6,0,8), with
			// length 10, becomes (3,0,4).
			if(newTarget.sqrMagnitude > 25){
				newTarget = newTarget.normalized*5;
			}
			// Height eases toward the midpoint of the default and target heights, at a third of
			// the horizontal rate.
			transform.parent.position = new Vector3(Mathf.Lerp (transform.parent.position.x, newTarget.x, Time.deltaTime*1.5f), Mathf.Lerp(transform.parent.position.y, (defaultTargetPos.y+newTarget.y)/2 , Time.deltaTime*.5f), Mathf.Lerp (transform.parent.position.z, newTarget.z, Time.deltaTime*1.5f));
			if(quickly){
				transform.parent.position = new Vector3(Mathf.Lerp (transform.parent.position.x, newTarget.x, Time.deltaTime*3), Mathf.Lerp(transform.parent.position.y, (defaultTargetPos.y+newTarget.y)/2 , Time.deltaTime*3), Mathf.Lerp (transform.parent.position.z, newTarget.z, Time.deltaTime*3));
				// The snap happens once the squared distance is below 0.005, which is about 0.07
				// units.
				if((transform.parent.position - newTarget).sqrMagnitude < 0.005f){
					transform.parent.position = newTarget;
					quickly = false;
				}
			}
			
			// An orthographic camera eases its size; a perspective camera eases its local z toward
			// -zoomTarget.
			if( Camera.main.orthographic){
				Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, zoomTarget, Time.deltaTime*9);
			}else{
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,Mathf.Lerp (transform.localPosition.z, -zoomTarget, Time.deltaTime*9));
			}
		}
	}
	
	//Returns true when either the z position or the orthographicSize has not reached its target yet
	public bool isZooming(){
		if(Camera.main.orthographic){
			if(!Mathf.Approximately(Camera.main.orthographicSize, zoomTarget)){
				return true;
			}
		}else{
			if(!Mathf.Approximately(transform.localPosition.z, -zoomTarget)){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// NONE holds between gestures and after release.
	/// </summary>
	public enum SwipeState{DRAG,ROTATE,NONE};
}
