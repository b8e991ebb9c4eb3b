/*
 * Fills a plant-deletion confirmation with the plant's sprite and name. It shows the personal name
 * unless that is empty, and the scientific name otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPlantDeletionUI : MonoBehaviour {
	public Image graphic;
	public Text plantName;
	public GameObject chooseMama;

	public void setup(Plant p){
		plantName.text = p.scientificName;
		if(p.personalName != string.Empty){
			plantName.text = p.personalName;
		}
		graphic.sprite = p.uiSprite;
	}
}
