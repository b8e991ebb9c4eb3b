/*
 * Awake registers this as the static Instance, sets the redeemed count to five and hides the
 * display. Every redeem query returns false.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppOfTheDayNurseryCount : MonoBehaviour {
	public Text count;
	public GameObject display;
	static int redeemed;
	public static AppOfTheDayNurseryCount Instance;

	void Awake(){
		Instance = this;
		redeemed = 5;
		Instance.display.SetActive(false);
	}

	public static bool canRedeem(){
		return false;
	}

	public static bool redeemRandom(){
		return false;
	}

	public static bool redeemSpecific(PlantType plantType){
		return false;
	}

	static void redeem(){
		
	}
}
