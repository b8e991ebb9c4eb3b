/*
 * Survives scene loads, keeps the screen awake and maps the Escape key, which is the Android back
 * button, to scene-specific back navigation. Where there is nothing to step back to, it toggles a
 * quit-confirmation canvas instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AndroidSettings : MonoBehaviour {
	public GameObject closeAppCanvas;
	
	void Awake(){
		Screen.fullScreen = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DontDestroyOnLoad(gameObject);
	}
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			string _currentScene = SceneManager.GetActiveScene().name;
			if(_currentScene == "Nursery"){
				SceneManager.LoadScene("Pot");
			}else if(_currentScene == "NameSelection" || _currentScene == "PlantSelection" || _currentScene == "PotSelection"){
				FindObjectOfType<Back>().backPressed();
			}else if(_currentScene == "Pot"){
				UIManager uiManager = FindObjectOfType<UIManager>();
				// In Pot, the menu steps back only when a UIManager exists and is neither in
				// preselection nor in the open menu. Otherwise the quit dialog toggles.
				if(uiManager != null && uiManager.state != UIManager.State.PRESELECTION && uiManager.state != UIManager.State.OPEN_MENU ){
					uiManager.goBack();
				}else{
					closeAppCanvas.SetActive(!closeAppCanvas.activeSelf);
				}
			}else{
				closeAppCanvas.SetActive(!closeAppCanvas.activeSelf);
			}
		}
	}
	
	public void CloseApp(){
		Application.Quit();
	}
}
