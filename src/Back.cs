/*
 * Destroys the listed objects, then handles the back step. For environment or repot flows it
 * undoes the DataPasser selections and loads build index 6; other processes load the previous
 * scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Back : MonoBehaviour {
	public GameObject[] objectsThatWantDeletion;
	DataPasser dataPasser;
	
	void Start(){
		dataPasser = FindObjectOfType<DataPasser>();
	}

	public void backPressed(){
		foreach(GameObject g in objectsThatWantDeletion){
			Destroy(g);
		}

		if(dataPasser.process == DataPasser.Process.ENVIROMENT || dataPasser.process == DataPasser.Process.REPOT){
			if(SceneManager.GetActiveScene().name == "PotSelection" || SceneManager.GetActiveScene().name == "PlantSelection"){
				dataPasser.goBackFromPotSelect();
			}else if(SceneManager.GetActiveScene().name == "NameSelection"){
				// From name selection, both the pot and the name choices are undone, with the pot
				// first.
				dataPasser.goBackFromPotSelect();
				dataPasser.goBackFromNameSelect();
			}
			SceneManager.LoadScene(6); 
		}else{
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex-1);
		}
	}
}
