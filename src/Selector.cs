using UnityEngine;

/// <summary>
/// Holds what the player's touch is doing to the plants: dragging, just dragged, just rotated, or a plant selected.
/// </summary>
public class Selector : MonoBehaviour {
	public bool isDragging;
	public bool wasDragging;
	public bool wasRotating;
	public bool selected;

	/// <summary>
	/// The "was" flags last until the first frame with no touch.
	/// </summary>
	void Update(){
		if(Input.touchCount == 0){
			wasDragging = false;
			wasRotating = false;
		}
	}

	public void beginDrag(){
		isDragging = true;
	}

	public void endDrag(){
		isDragging = false;
		wasDragging = true;
	}
}
