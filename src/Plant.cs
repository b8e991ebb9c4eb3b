using UnityEngine;

/// <summary>
/// One plant in the pot: its names, its picture in the UI, how much water it holds and whether it died.
/// </summary>
public class Plant : MonoBehaviour {
	public string scientificName;
	public string personalName = "";
	public Sprite uiSprite;
	public float water;
	public bool isDead;
}
