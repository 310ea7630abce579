/*
 * Runs the main menu. Start hides logout when neither Facebook nor Twitter has a session, sizes
 * the orthographic camera for the aspect ratio, restores the music setting and fades the screen
 * in. Check polls clicks every frame and raycasts from the camera to find the button that was hit.
 * The play, tutorial, credits and store buttons run Wobble and Change, which then fade out and
 * load a scene, while music and logout only wobble. Every press also pushes "g"-tagged rigidbodies
 * away from the click, and clicked ends polling once a scene load or quit is under way.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {

	public Transform play, bat, music, tut, credits, store, quit, logout;
	public tk2dSprite loadblocker;
	public tk2dAnimatedSprite blink;
	public AudioClip s1, s2;
	
	private DontDestroy dontDestroy;
	private AudioClip[] s;
	private AudioClip rS;
	private bool clicked;
	private Camera cam;
	/// <summary>
	/// A random phase in [0, π/2] that offsets where the bat's bob starts.
	/// </summary>
	private float timingOffset;
	/// <summary>
	/// When the "Tut" pref is 1, Play loads LevSelect instead of Tutorial.
	/// </summary>
	private int tutDone;
	
	public Collider moreGames, creditsCol, storeCol, quitCol, getSoundtrackCol, logoutCol, gameMusic;
	public TextMesh musicText;
	private BGM bgm;
	private bool wobbling, musicOn = true;
	/// <summary>
	/// Target scale that the wobbling button eases toward; Change steps these values.
	/// </summary>
	private float xVal = 1, yVal = 1, origY = 1;
		
	// Use this for initialization
	IEnumerator Start () {
		bool fbLoggedIn = FacebookCombo.isSessionValid();
		bool twLoggedIn = TwitterCombo.isLoggedIn();
		if (!twLoggedIn && !fbLoggedIn) {
			logout.gameObject.SetActive (false);
		}
		cam = camera;
		s = new AudioClip[] {s1, s2};
		rS = s[Random.Range (0, s.Length)];
		audio.clip = rS;
		dontDestroy = GameObject.FindGameObjectWithTag ("GS").GetComponent<DontDestroy>();
		var camAspect = cam.aspect; 
		// Only aspects in [0.75, 0.8), such as 0.75, get the smaller size 2.79. Every other
		// aspect, for example 0.5625, uses 3.
		if (camAspect >= 0.65f && camAspect < 0.7f) {
			cam.orthographicSize = 3;
		}
		else if (camAspect >= 0.75f && camAspect < 0.8f) {
			cam.orthographicSize = 2.79f;
		}
		else {
			cam.orthographicSize = 3;
		}
		StartCoroutine(Check());
		StartCoroutine(Blink());
		timingOffset = Random.value * Mathf.PI / 2;
		origY = bat.position.y;
		tutDone = PlayerPrefs.GetInt ("Tut", 0);
		bgm = GameObject.FindGameObjectWithTag("bgm").GetComponent<BGM>();
		// A stored 1 means on and 2 means off; a missing key counts as on.
		if (PlayerPrefs.HasKey ("GameMusic")) {
			var x = PlayerPrefs.GetInt("GameMusic", 1);
			if (x == 1) {
				musicOn = true;
				musicText.text = "On";
			} else if (x == 2) {
				musicOn = false;
				musicText.text = "Off";
			}
		}
		else if (!PlayerPrefs.HasKey ("GameMusic")) {
			musicOn = true;
			musicText.text = "On";
		}
		yield return new WaitForSeconds(0.2f);
		StartCoroutine (FadeIn());
	}

	// Update is called once per frame
	void Update () {
		// Bobs the bat 0.1 units above and below its starting height, with a period of 2π seconds.
		bat.position = new Vector3(bat.position.x, origY + Mathf.Sin (timingOffset + Time.time) * 0.1f, bat.position.z);
	}

	IEnumerator Blink() {
		while(true) {
			blink.Play();
			yield return new WaitForSeconds(Random.Range(0.5f, 3f));
		}
	}

	/// <summary>
	/// Maps n to a button (1 play, 2 tutorial, 3 music, 4 credits, 5 store, 6 logout) and eases its
	/// scale toward xVal and yVal at rate 8 per second. For n of 3 or 6, Change clears wobbling to
	/// end this; for any other n it runs until the scene changes.
	/// </summary>
	IEnumerator Wobble(int n) {
		wobbling = true;
		StartCoroutine (Change(n));
		var but = play;
		switch(n) {
		case 1:
			but = play;
			break;
		case 2:
			but = tut;
			break;
		case 3:
			but = music;
			break;
		case 4:
			but = credits;
			break;
		case 5:
			but = store;
			break;
		case 6:
			but = logout;
			break;
		}
		while(wobbling) {
			but.localScale = Vector3.Lerp(but.localScale, new Vector3(xVal, yVal, 1), 8f * Time.deltaTime);
			yield return null;
		}
	}

	/// <summary>
	/// Steps the target through a shrinking squash and stretch lasting about 0.4 s in total, ending
	/// at 0.9 by 0.9.
	/// </summary>
	IEnumerator Change(int n) {
		yVal = 1.45f;
		yield return new WaitForSeconds(0.03f);
		xVal = 1.55f;
		yield return new WaitForSeconds(0.03f);
		yVal = 0.5f;
		yield return new WaitForSeconds(0.02f);
		xVal = 0.6f;
		yield return new WaitForSeconds(0.04f);
		yVal = 1.4f;
		yield return new WaitForSeconds(0.03f);
		xVal = 1.35f;
		yield return new WaitForSeconds(0.05f);
		yVal = 0.65f;
		yield return new WaitForSeconds(0.02f);
		xVal = 0.75f;
		yield return new WaitForSeconds(0.03f);
		yVal = 1.18f;
		yield return new WaitForSeconds(0.04f);
		xVal = 1.15f;
		yield return new WaitForSeconds(0.02f);
		yVal = 0.9f;
		yield return new WaitForSeconds(0.04f);
		xVal = 0.9f;
		yield return new WaitForSeconds(0.05f);
		// Wobble has ended
		if (n == 3 || n == 6) { // End wobble here for switch, since we're not fading out
			yield return new WaitForSeconds(0.03f);
			wobbling = false;
		}
		else {
			StartCoroutine (FadeOut (n));
			yield break;
		};
	}

	/// <summary>
	/// Lowers the blocker's alpha by 0.05 per frame, so from 1 it clears in about 20 frames.
	/// </summary>
	IEnumerator FadeIn() {
		while (loadblocker.color.a > 0) {
			var colA = loadblocker.color.a;
			colA -= 0.05f;
			loadblocker.color = new Color(loadblocker.color.r, loadblocker.color.g, loadblocker.color.b, colA);
			yield return null;
		}
	}

	/// <summary>
	/// Covers the screen at the same rate, despawns pooled objects through DontDestroy, then loads
	/// the scene for n. An n of 3 or 6 never reaches this because Change does not call it for them.
	/// </summary>
	IEnumerator FadeOut(int n) {
		while (loadblocker.color.a < 1) {
			var colA = loadblocker.color.a;
			colA += 0.05f;
			loadblocker.color = new Color(loadblocker.color.r, loadblocker.color.g, loadblocker.color.b, colA);
			yield return null;
		}
		dontDestroy.DespawnAll ();
		if (n == 1) {
			if (tutDone == 1) {
				Application.LoadLevel ("LevSelect");
			}
			else {
				Application.LoadLevel ("Tutorial");
			}
		}
		else if (n == 2) {
			Application.LoadLevel ("Tutorial");
		}
		else if (n == 4) {
			Application.LoadLevel ("Credits");
		}
		else if (n == 5) {
			Application.LoadLevel ("Store");
		}
	}

	IEnumerator Check() {
		while (!clicked) {
			if (Input.GetMouseButtonDown (0)) {
				// ray from camera
				var ray = cam.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// Hits are ignored while a wobble is running and beyond 30 units.
				if (!wobbling && Physics.Raycast (ray, out hit, 30)) {
					if (hit.collider) {
						if(hit.collider.tag == "p") {
							StartCoroutine (Wobble (1));
							audio.Play ();
							clicked = true;
						}
						else if (hit.collider.tag == "sP") {
							StartCoroutine (Wobble (2));
							audio.Play ();
							clicked = true;
						}
						else if (hit.collider == gameMusic) {
							SwitchGameMusic();
							StartCoroutine(Wobble(3));
							audio.Play();
						}
						else if (hit.collider == creditsCol) {
							StartCoroutine (Wobble (4));
							audio.Play ();
							clicked = true;
						}
						else if (hit.collider == moreGames) {
							Application.OpenURL("market://search?q=BrileZo Games");
						}
						else if (hit.collider == storeCol) {
							StartCoroutine(Wobble(5));
							clicked = true;
							audio.Play();
						}
						else if (hit.collider == quitCol) {
							StartCoroutine(Quit());
							clicked = true;
						}
						else if (hit.collider == getSoundtrackCol) {
							GetSoundtrack();
						}
						else if (hit.collider == logoutCol) {
							StartCoroutine(Wobble(6));
							audio.Play();
							Logout();
						}
					}
				}
				// On every press, hit or not, "g"-tagged rigidbodies within 100 units of the ray
				// origin get an explosion force of 1000 that weakens with distance.
				var radius = 100f;
	            var power = 1000.0f;
	            var explosionPos = ray.origin;
	            var colliders = Physics.OverlapSphere (explosionPos, radius);
	            foreach (Collider hitCol in colliders) {
	                if (hitCol.rigidbody && hitCol.rigidbody.tag == "g")
	                    hitCol.rigidbody.AddExplosionForce(power, explosionPos, radius, 0.0f);
	            }
			}
			yield return null;
		}
	}

	void GetSoundtrack() {
		Application.OpenURL("http://www.amazon.com/dp/PRODUCT_ID/?tag=AFFILIATE_TAG");
	}

	/// <summary>
	/// Fades the background music by 0.05 per frame, about 20 frames from full volume, before
	/// quitting.
	/// </summary>
	IEnumerator Quit() {
		AudioSource bgmAud = bgm.audio;
		while(bgmAud.volume > 0f) {
			bgmAud.volume -= 0.05f;
			yield return null;
		}
		Application.Quit();
	}

	/// <summary>
	/// Checks each service on its own, so both sessions can be ended in one call.
	/// </summary>
	void Logout() {
		bool fbLoggedIn = FacebookCombo.isSessionValid();
		bool twLoggedIn = TwitterCombo.isLoggedIn();
		if (fbLoggedIn) {
			FacebookCombo.logout();
		}
		if (twLoggedIn) {
			TwitterCombo.logout();
		}
	}
	
	void SwitchGameMusic() {
		if (musicOn == true) {
			bgm.TurnOff();
			musicText.text = "off";
			musicOn = false;
		}
		else if (musicOn == false) {
			bgm.TurnOn();
			musicText.text = "on";
			musicOn = true;
		}
	}
}
