using UnityEngine;

/// <summary>
/// The "pick a new member" screen; it remembers which plant button is chosen.
/// </summary>
public class ReplenishUI : MonoBehaviour {
	public Choose selectedPlant;

	public void setSelectedPlant(Choose choice){
		selectedPlant = choice;
	}
}
