using UnityEngine;
using UnityEngine.UI;


//this is the prefab, the script applied to one of the buttons in the "pick a new member" UI... makes sense...
public class Choose : MonoBehaviour {
	public const int smallsize = 70;
	public const int bigsize = 90;
	public ReplenishUI replenishUI;
	public PlantType variety;
	public Text plantName;
	public string givenName;

	/// <summary>
	/// Only one button stays enlarged: the previous selection is shrunk before this one grows to
	/// 90.
	/// </summary>
	public void select(){
		if(replenishUI.selectedPlant != null){
			replenishUI.selectedPlant.deSelect();
		}
		plantName.text = givenName;
		GetComponent<RectTransform>().sizeDelta = new Vector2(bigsize, bigsize);
		replenishUI.setSelectedPlant(this);
	}

	//if someone clicks a second time, this is annoying because it doesnt deselect
	public void deSelect(){
		// Restores the 70 size and clears the shared name label.
		GetComponent<RectTransform>().sizeDelta = new Vector2(smallsize, smallsize);
		plantName.text = string.Empty;
	}
}
