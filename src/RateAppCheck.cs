/*
 * Prompts the player to rate the app via RateMe: menu instances only after seven recorded
 * launches, EndScreen on every call.
 */
using UnityEngine;

public class RateAppCheck : MonoBehaviour {

	static string APP_ID = "com.ZenleRen.Miseria";
	public bool isMenu;

	void Start () {
		if (isMenu)
			MainMenu ();
	}

	void MainMenu () {
		int times = PlayerPrefs.GetInt ("TimesOpened", 0);
		// Splash increments TimesOpened each launch, so this fires from the seventh launch on.
		if (times >= 7) {
			RateMe.setRemindMeDelay (new System.TimeSpan (0, 2, 0, 0)); //the rate plugin
			RateMe.askToRate (APP_ID, "Rate Miseria!", "If you enjoy it, rate it!", "Rate", "Remind Me Later", "Don't ask again");
		}
	}
	
	public void EndScreen () { //called on end game
		RateMe.setRemindMeDelay (new System.TimeSpan (0, 2, 0, 0));
		RateMe.askToRate (APP_ID, "Rate Miseria!", "If you enjoy it, rate it!", "Rate", "Remind Me Later", "Don't ask again");
	}
}
