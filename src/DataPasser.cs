using System;
using UnityEngine;

/// <summary>
/// Carries the player's flow and choices from scene to scene; it is kept across scene loads from Awake.
/// </summary>
public class DataPasser : MonoBehaviour {
	public enum Process{NONE, ENVIROMENT, REPOT, RESTART};
	public Process process;
	public int EnviromentNumber;
	public DateTime lastFreeSeedling = DateTime.MinValue;
	public int chosenPot = -1;
	public string chosenName = "";

	void Awake(){
		DontDestroyOnLoad(gameObject);
	}

	public void goBackFromPotSelect(){
		chosenPot = -1;
	}

	public void goBackFromNameSelect(){
		chosenName = "";
	}
}
