/*
 * Loads the Pot scene by name, for a UI button to call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToLoadLevel : MonoBehaviour {
	public void loadPotScene(){
		SceneManager.LoadScene("Pot");
	}
}
