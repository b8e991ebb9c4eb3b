using UnityEngine;

/// <summary>
/// Tracks how deep the pot scene's UI is open; back steps out one level at a time.
/// </summary>
public class UIManager : MonoBehaviour {
	/// <summary>
	/// Ordered by depth, PRESELECTION being the top level.
	/// </summary>
	public enum State{PRESELECTION, OPEN_MENU, REPLENISH};
	public State state;

	public void goBack(){
		if(state > State.PRESELECTION)
			state--;
	}

	public bool isReplenishing(){
		return state == State.REPLENISH;
	}

	public bool selectable(){
		return state == State.PRESELECTION;
	}
}
