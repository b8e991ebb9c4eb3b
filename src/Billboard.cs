/*
 * Turns the object toward the main camera on awake, on each enable and every frame, keeping world
 * up.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {
	void Awake(){
		transform.LookAt(Camera.main.transform.position,Vector3.up);
	}
	
	void OnEnable(){
		transform.LookAt(Camera.main.transform.position,Vector3.up);
	}
	
	void Update(){
		transform.LookAt(Camera.main.transform.position,Vector3.up);
	}
}
