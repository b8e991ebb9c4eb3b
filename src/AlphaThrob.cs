/*
 * Pulses an Image's alpha between 1 and about 0.6 while replenishUI stays active, stepping by
 * value every speed seconds. The coroutine restarts on each enable and ends once replenishUI is
 * inactive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlphaThrob : MonoBehaviour {
	public Image img;
	public GameObject replenishUI;
	public float speed;
	public float value;

	// Use this for initialization
	void Start () {
		
	}

	void OnEnable(){
		if(img == null)
			img = GetComponent<Image>();
		StartCoroutine(startThrob());
	}

	IEnumerator startThrob(){
		bool goingDown = true;
		while(replenishUI.activeSelf){
			if(goingDown){
				// RGB is forced to white, so only alpha is kept from the current colour.
				img.color = new Color(1,1,1,img.color.a - value);
				if(img.color.a <= 0.6f){
					goingDown = false;
				}
			}else{
				img.color = new Color(1,1,1,img.color.a + value);
				if(img.color.a >= 1){
					goingDown = true;
				}
			}
			yield return new WaitForSeconds(speed);
		}
	}
}
