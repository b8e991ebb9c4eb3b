using UnityEngine;

public class CameraNurseryScroll : MonoBehaviour {

	public float scrollSpeed;

	public float zoomDistanceIn;
	public float zoomDistanceOut;
	public float percentZoom;

	public float newlookTarY;
	

	public float targetFOV;

	public Camera cam;
	public Transform lookTar;

	void Start () {
		cam = GetComponent<Camera>();
	}
	
	/// <summary>
	/// Places the camera at x 16 and the look target at x 0 on the given z; without plant data the
	/// zoom-in look height is 2.
	/// </summary>
	public void changeSelection(float zLocation, PlantEncyclopedia plantE){
		transform.position = new Vector3(16, transform.position.y, zLocation);
		if(plantE != null){
			newlookTarY = plantE.zoomInHeight;
		}else{
			newlookTarY = 2;
		}
		changeLookTar (zLocation);
	}

	void changeLookTar(float zDistance){
		lookTar.position = new Vector3(0, lookTar.position.y, zDistance);
	}

	// Update is called once per frame
	void Update () {
		// percentZoom runs from 0 at FOV 60 to 1 at zoomDistanceIn; with zoomDistanceIn 30 and
		// targetFOV 45 it is 0.5.
		percentZoom = (60 - targetFOV) / (60 - zoomDistanceIn);

		//if two fingers are used to zoom in-out
		if (Input.touchCount == 2) {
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

			// Spreading the fingers lowers the target FOV and zooms in; pinching raises it.
			targetFOV = targetFOV + deltaMagnitudeDiff * scrollSpeed;
		}
		// The FOV is clamped every frame, so values set elsewhere are also kept within the zoom
		// limits.
		if(targetFOV > zoomDistanceOut)
			targetFOV = zoomDistanceOut;
		else if(targetFOV < zoomDistanceIn)
			targetFOV = zoomDistanceIn;

		// Below FOV 60 the camera rises toward 5 + 2 × percentZoom, topping out at 7 at full zoom,
		// and the look target rises toward the plant's zoom height.
		if(targetFOV < 60){
			transform.position = new Vector3(transform.position.x, Mathf.Lerp( transform.position.y, 5+2*percentZoom,Time.deltaTime*2),transform.position.z);
			lookTar.position = new Vector3(lookTar.position.x, Mathf.Lerp(lookTar.position.y, newlookTarY*percentZoom, Time.deltaTime*2),lookTar.position.z);
		}else{
			transform.position = new Vector3(transform.position.x, Mathf.Lerp( transform.position.y, 5,Time.deltaTime*2),transform.position.z);
			lookTar.position = new Vector3(lookTar.position.x, Mathf.Lerp(lookTar.position.y, 2, Time.deltaTime*2),lookTar.position.z);
		}
		// FOV eases toward the target rather than jumping, so it settles only over several frames.
		cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, targetFOV, Time.deltaTime * 5);
		transform.LookAt(lookTar);
	}
}
