/*
 * On awake, deactivates every target when a DataPasser exists and its lastFreeSeedling is still
 * DateTime.MinValue.
 */
using UnityEngine;

public class DisableIfFirstPlay : MonoBehaviour {
	public GameObject[] targets;

	void Awake(){
		DataPasser dp = FindObjectOfType<DataPasser>();
		if(dp != null && dp.lastFreeSeedling == System.DateTime.MinValue){
			for(int i = 0; i < targets.Length; i++){
				targets[i].SetActive(false);
			}
		}
	}
}
