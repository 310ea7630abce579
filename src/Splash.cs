using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	public tk2dSprite loadBlocker;

	void Start () {
		//define camera scales for multiple screen sizes
		float aspect = Camera.main.aspect;
		Application.targetFrameRate = 30;
		if (aspect > 0.65f && aspect < 0.67f) {
			Camera.main.orthographicSize = 55.99911f;
		}
		else if (aspect == 0.75f) { //ipad
			Camera.main.orthographicSize = 50.94f;
		}
		else if (aspect > 0.56f && aspect < 0.57f) {
			Camera.main.orthographicSize = 56.18072f;
		}
		else if (aspect > 0.75f && aspect < 0.8f) {
			Camera.main.orthographicSize = 48.26f;
			Camera.main.transform.position = new Vector3(0, 4.1f, -20);
		}

		int times = PlayerPrefs.GetInt ("TimesOpened", 0); //inc app open counter
		times += 1;
		PlayerPrefs.SetInt ("TimesOpened", times);

		if (!PlayerPrefs.HasKey ("Skips"))
			PlayerPrefs.SetInt ("Skips", 3); //set default skips
		StartCoroutine(Fade());
	}

	IEnumerator Fade() { //fade to main menu, scene persisted by editor after that though
		yield return new WaitForSeconds(0.2f); //pause for splas hscreen
		while (loadBlocker.color.a > 0) { //lerp out the splash screen block
			float colA = loadBlocker.color.a;
			colA -= 0.1f;
			loadBlocker.color = new Color(loadBlocker.color.r, loadBlocker.color.g, loadBlocker.color.b, colA);
			yield return null;
		}
		yield return new WaitForSeconds(2.0f); //pause
		while (loadBlocker.color.a < 1) {  //let in load block (not used anymore)
			float colA = loadBlocker.color.a;
			colA += 0.1f;
			loadBlocker.color = new Color(loadBlocker.color.r, loadBlocker.color.g, loadBlocker.color.b, colA);
			yield return null;
		}
		Application.LoadLevel("Headphones"); //load persister
	}


}
