/*
 * Invokes the action every frame in which all plants found under plantParent at start have water
 * of at least 35. With no plants, it fires every frame.
 */
using UnityEngine;
using UnityEngine.Events;

public class DoActionWhenAllPlantsAreSated : MonoBehaviour {
	public UnityEvent action;
	public GameObject plantParent;
	Plant[] _plants;

	void Start(){
		_plants = plantParent.GetComponentsInChildren<Plant>();
	}

	void Update(){
		for(int i = 0; i < _plants.Length; i++){
			if(_plants[i].water < 35)
				return;
		}
		action.Invoke();
	}
}
