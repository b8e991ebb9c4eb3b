using System;
using System.Globalization;
using UnityEngine;


public class RandomEffectManager : MonoBehaviour {
	[SerializeField]
	public RandomEffect[] effects;

	[Serializable]
	public class RandomEffect{
		public bool onlyNight;
		public GameObject instance;
	}

	/// <summary>
	/// Night is before 05:00 or from 20:00 on, using local device time.
	/// </summary>
	bool isNight(){
		if(DateTime.Now.Hour < 5) return true;
		if(DateTime.Now.Hour > 19) return true;
		return false;
	}

	// Use this for initialization
	void Start () {
		int _currentEvent = PlayerPrefs.GetInt("currentEvent",-1);

		// The event state changes at most once per 20 minutes; a missing or unreadable key counts as
		// the minimum date, so the first run always passes. The date is kept in the invariant culture,
		// so a change of the device's region does not misread it.
		DateTime nextRandomEvent;
		DateTime.TryParse(PlayerPrefs.GetString("nextRandomEvent"),CultureInfo.InvariantCulture,DateTimeStyles.None,out nextRandomEvent);
		if(DateTime.Now > nextRandomEvent){
			// An active event is always cleared on the next roll, so two events never follow each
			// other directly.
			if(_currentEvent == -1){
				// The range is three times the effect count, so about one roll in three picks an
				// effect; with 4 effects, results 4 to 11 pick none.
				int result = UnityEngine.Random.Range(0,effects.Length*3);
				if(result < effects.Length){
					// A night-only effect rolled during the day yields no event rather than a
					// reroll.
					if(effects[result].onlyNight){
						if(isNight()){
							_currentEvent = result;
						}
					}else{
						_currentEvent = result;
					}
				}
			}else{
				_currentEvent = -1;
			}
			PlayerPrefs.SetInt("currentEvent",_currentEvent);
			PlayerPrefs.SetString("nextRandomEvent",DateTime.Now.AddMinutes(20).ToString(CultureInfo.InvariantCulture));
		}
		// Exactly the chosen effect is shown; -1 hides them all.
		for(int i = 0; i < effects.Length; i++){
			effects[i].instance.SetActive(i == _currentEvent);
		}
	}
}
