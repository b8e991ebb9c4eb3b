using UnityEngine;

public class ChangeAnimSpeedTo : MonoBehaviour {
	public float newspeed;

	// Use this for initialization
	void Start () {
		GetComponent<Animator>().speed = newspeed;
	}
}
