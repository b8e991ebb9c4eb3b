using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns each child about its own forward axis by however far this object rotated since the last
/// frame.
/// </summary>
public class Background : MonoBehaviour {

	List<Transform> bgElements;
	Quaternion lastRot;
	float deltaRot;
	void OnEnable(){
		// Children are gathered once per enable; children added later do not turn.
		bgElements = new List<Transform>();
		foreach(Transform t in GetComponentsInChildren<Transform>()){
			if(t != transform){
				bgElements.Add(t);
			}
		}
	}
	void Start(){
		// The first frame turns from the rotation at start, not from the all-zero quaternion.
		lastRot = transform.localRotation;
	}
	void Update(){
		// Quaternion.Angle has no sign, so children always turn the same way whichever way the
		// parent turns.
		deltaRot = Quaternion.Angle(transform.localRotation, lastRot);
		foreach(Transform bg in bgElements){
			bg.rotation = bg.rotation * Quaternion.AngleAxis(deltaRot,Vector3.forward);
		}
		lastRot = transform.localRotation;
	}
}
