/*
 * Opens URLs with the system handler: either a given URL or a fixed store listing for rating.
 */
using UnityEngine;

public class GoToURL : MonoBehaviour {
	public void goToURL(string url){
		Application.OpenURL(url);
	}

	public void rateThisApp(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.GalriRen.Viridi");
	}
}
