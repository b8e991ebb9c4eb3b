using UnityEngine;
using System.IO;

public class LostDataRecap : MonoBehaviour {
	void Start(){
		Debug.Log("attempting to load locks and seedcounts from backup");
		// Backups are restored before the purchasing folder is cleared, so saved locks and seed
		// counts come back first.
		DataManager.loadPlayerPrefBackups();
		//load lost data, empty unity IAP folder in case it has pre installed data, otherwise condition one will trigger out of app updates inside app
		//Application.persistentDataPath/Unity/UnityPurchasing
		string purchasingPath = Path.Combine(Path.Combine(Application.persistentDataPath,"Unity"),"UnityPurchasing");
		// Deleting the Unity IAP data folder recursively keeps preinstalled purchase data from
		// being treated as in-app updates.
		if(Directory.Exists(purchasingPath))
			Directory.Delete(purchasingPath,true);
	}
}
