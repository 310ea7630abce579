/*
 * Starts the looping music unless the GameMusic preference is 2. TurnOff and TurnOn store 2 or 1
 * and save at once.
 */
using UnityEngine;

public class BGM : MonoBehaviour {

	void Start () {
		if (PlayerPrefs.GetInt ("GameMusic", 1) != 2) //2 is music off
			audio.Play ();
	}

	public void TurnOff () {
		audio.Stop ();
		PlayerPrefs.SetInt ("GameMusic", 2);
		PlayerPrefs.Save ();
	}

	public void TurnOn () {
		audio.Play ();
		PlayerPrefs.SetInt ("GameMusic", 1);
		PlayerPrefs.Save ();
	}
}
