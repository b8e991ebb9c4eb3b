/*
 * setup activates the listed objects on a first play; otherwise it disables this component.
 */
using UnityEngine;

public class FirstTimeUserExperience : MonoBehaviour {
	public GameObject[] enableIfFirstPlay;

	public void setup(bool firstPlay){
		if(firstPlay){
			for(int i = 0; i < enableIfFirstPlay.Length; i++){
				enableIfFirstPlay[i].SetActive(true);
			}
		}else{
			enabled = false;
		}
	}
}
