/*
 * Every half second, shows the restart button only when no plant under plantParent is alive, which
 * includes when there are none. Opening the confirmation reveals the dialog. Restarting marks the
 * DataPasser process as RESTART before loading the pot selection scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RestartPotConfirmation : MonoBehaviour {
	public Image background;
	public GameObject rest;
	public GameObject plantParent;
	public GameObject button;
	
	void Start(){
		StartCoroutine(plantCheck());
	}

	IEnumerator plantCheck(){
		while(true){
			yield return new WaitForSeconds(0.5f);
			// Plants are searched again on each pass, so added or removed plants are picked up.
			Plant[] plants = plantParent.GetComponentsInChildren<Plant>();
			bool anyPlantAlive = false;
			for(int i = 0; i < plants.Length; i++){
				if(!plants[i].isDead){
					anyPlantAlive = true;
				}
			}
			button.SetActive(!anyPlantAlive);
		}
	}

	public void openConfirmation(){
		rest.SetActive(true);
		background.enabled = true;
	}

	public void beginRestartProcess(){
		FindObjectOfType<DataPasser>().process = DataPasser.Process.RESTART;
		UnityEngine.SceneManagement.SceneManager.LoadScene("PotSelection");
	}
}
