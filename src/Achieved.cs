/*
 * Holds one public goal-achieved text string and has no behaviour.
 */
using UnityEngine;

public class Achieved : MonoBehaviour {
	public string goalAchievedText;
}
