using System.IO;
using UnityEngine;

public static class DataManager {
	/// <summary>
	/// Restores the int player prefs saved as key=value lines in the backup file; without one nothing changes.
	/// </summary>
	public static void loadPlayerPrefBackups(){
		string path = Path.Combine(Application.persistentDataPath, "playerPrefsBackup.txt");
		if(!File.Exists(path))
			return;
		foreach(string line in File.ReadAllLines(path)){
			string[] pair = line.Split('=');
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		}
	}
}
