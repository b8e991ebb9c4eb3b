using UnityEngine;

/// <summary>
/// How close the camera must be to sing to a plant.
/// </summary>
public class SingToPlant : MonoBehaviour {
	public float singingDistance;
}
