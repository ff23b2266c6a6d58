using UnityEngine;

public class LevelCompleteScript : MonoBehaviour {

	public GameObject RateUsDialig;
	// Use this for initialization
	void Start () {
		int lv = PlayerPrefs.GetInt ("LevelNo");
		int ulv = PlayerPrefs.GetInt ("UnlockLevels");

		if (lv == 2 || lv == 4 || lv == 7) {
			RateUsDialig.SetActive (true);
		}
		// One more level unlocks only when the newest unlocked level is won, except level 15, the last.
		if (ulv == lv && lv!=15) {
			PlayerPrefs.SetInt ("UnlockLevels",ulv+1);
		}
	
	}
	
}
