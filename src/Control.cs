/*
 * Runs one timed level: taps on the left or right half of the screen turn the cage an eighth-turn
 * one way or the other, and each frame Update eases the cage's z angle toward the chosen angle.
 * The first turning tap frees the ball's physics and starts Timer, which counts down from fifteen
 * seconds and calls Fail when the time runs out. Other scripts start Win, Fail, SawKill, the cage
 * and cloud moves and AddTime. Win and Fail spawn a pooled menu, poll taps themselves until a
 * button is chosen, then wait on winLoseButtonContinue before FadeOut loads a scene. The won,
 * failed, paused and timerStopped flags are shared by all these coroutines and decide which of
 * them may still act.
 */
using UnityEngine;
using System.Collections;

public class Control : MonoBehaviour {

	
	public GameObject cage;							//Assign in Inspector
	public GameObject pauseMenu;						//Assign in Inspector
	public GameObject lWall;							//Assign in Inspector
	public GameObject rWall;							//Assign in Inspector
	public GameObject tWall;							//Assign in Inspector
	public GameObject winMenu;							//Assign in Inspector
	public GameObject loseMenu;						//Assign in Inspector
	public GameObject guiAlert;						//Assign in Inspector
	public Rigidbody ball;					//Assign in Inspector
	
	private AudioClip rFinger;
	public AudioClip creak1;							//Assign in Inspector
	public AudioClip creak2;							//Assign in Inspector
	public AudioClip creak3;							//Assign in Inspector
	public AudioClip creak4;							//Assign in Inspector
	public AudioClip creak5;							//Assign in Inspector
	public AudioClip creak6;							//Assign in Inspector
	public AudioClip creak7;							//Assign in Inspector
	public AudioClip creak8;							//Assign in Inspector
	public AudioClip creak9;							//Assign in Inspector
	public AudioClip creak10;							//Assign in Inspector
	public AudioClip creak11;							//Assign in Inspector
	public AudioClip creak12;							//Assign in Inspector
	public AudioClip creak13;							//Assign in Inspector
	public AudioClip creak14;							//Assign in Inspector
	public AudioClip creak15;							//Assign in Inspector
	public AudioClip finger1;							//Assign in Inspector
	public AudioClip finger2;							//Assign in Inspector
	/// <summary>
	/// Filled in Start from the fifteen creak fields; Rot picks one at random only when the cage
	/// source is silent, so creaks never overlap.
	/// </summary>
	private AudioClip[] creaks;
	private AudioClip[] fingers;
	/// <summary>
	/// Snapshot taken once in Start; sources created later are not in it, so Pause and Unpause
	/// never touch them.
	/// </summary>
	private AudioSource[] allAudioSources;
	
	private AudioSource cageAudio;
	private AudioSource aud;
	private AudioSource bgmAudio;
	private AudioSource ambience;
	
	private Transform cageT;
	private Transform pauseMenT;
	private Transform thisT;
	private Transform scorePanelT;
	private Transform _clouds;
	private Transform _pausePlayButton;
	public tk2dSprite loadBlocker;					//Assign in Inspector
	public tk2dSprite paBu;							//Assign in Inspector
	public tk2dSprite colorFilter;						//Assign in Inspector
	
	private Camera cam;
	
	public TextMesh scoreIndicator;					//Assign in Inspector
	private TextMesh winMenuScore;
	
	/// <summary>
	/// Seconds left on the countdown, clamped at 0 by Timer; Win turns it into the score.
	/// </summary>
	public float timeLeft = 1f;
	/// <summary>
	/// Rate for the per-frame LerpAngle in Update; higher values make each eighth-turn settle
	/// faster.
	/// </summary>
	private float speed = 3f;
	private Material scoreIndicMat;
	
	private RaycastHit hit;
	
	/// <summary>
	/// Target z angle in degrees, always cageRot times 45 once Rot has run.
	/// </summary>
	public float newAngle;
	public float newCageSize = 1f;						//Assign in Inspector
	public int thisLevelNumber = 10;     			//Assign in Inspector
	
	/// <summary>
	/// Screen.width / 2 is integer division before the float conversion, so a 641-pixel-wide screen
	/// gives 320; a tap at x &gt;= this counts as the right half.
	/// </summary>
	private float halfScreenPoint;
	private float currScore;
	private float finalScore;
	/// <summary>
	/// Holds a duration (15) until Timer starts, then an absolute deadline in Time.time seconds;
	/// AddTime moves that deadline.
	/// </summary>
	private float startTime = 15f;
	/// <summary>
	/// Saved in Start so CageUp can return the cage to its starting height.
	/// </summary>
	private float origCagePos;
	private float origCloudsPos;
	
	/// <summary>
	/// Index of the eighth-turn the cage is at, 0 to 7; Rot moves it by one per tap and wraps at
	/// both ends.
	/// </summary>
	private int cageRot = 0;
	private int clickCount = 0;
	private int pauseSlideSpeed = 5;
	public int filterColor = 1;					//Assign in Inspector
	public int lastLevelInAct = 1;				//Assign in Inspector
	/// <summary>
	/// 1 means the music track may play; Start reads it from PlayerPrefs and uses 1 when the key is
	/// absent.
	/// </summary>
	private int gameMusicOn = 1;
	
	private bool scorePanelDo = true;
	private bool paused = false;
	private bool firstTouch;
	/// <summary>
	/// True for a short window set by CageDown and cleared by ShakeEat; CageDown and CloudsDown use
	/// it to switch from their first target to their second.
	/// </summary>
	private bool shakeEat = false;
	/// <summary>
	/// Set by Timer when its loop ends; AddTime and the flashing coroutines read it.
	/// </summary>
	private bool timerStopped;
	public bool won = false;
	public bool failed = false;
	/// <summary>
	/// Ends the button-polling loops in Win and Fail once a choice that leaves the scene is made.
	/// </summary>
	private bool chosenButton = false;
	/// <summary>
	/// Guards against starting FlashScore more than once while the countdown stays under five
	/// seconds.
	/// </summary>
	private bool belowFiveLeft;
	public bool lurchDead;
	/// <summary>
	/// Win and Fail spin on this after a menu choice; this class only ever sets it false, so
	/// something else must set it true for the scene change to go on.
	/// </summary>
	public bool winLoseButtonContinue = false;
	public bool stopMouseClick = false;
	/// <summary>
	/// Set by FadeOut; SawKill reads it so a kill during a scene change does not open the lose
	/// menu.
	/// </summary>
	private bool loading;
	public bool isAct1L4;
	public bool lurchStarted = false;
	public bool kiipReward = false;
	public bool checkGiftiz = false;
	
	/// <summary>
	/// Target scale fed to ScorePanel; ScorePanelChange rewrites its x and y in steps.
	/// </summary>
	private Vector3 scorePanelVal = new Vector3(0f,0f,0f);
	private Vector3 currentEuler = new Vector3(0f,0f,0f);
	private Vector3 pauseMenSt = new Vector3(0f,0f,0f);
	private Vector3 pauseMenEn = new Vector3(0f,0f,0f);
	/// <summary>
	/// Current slide target of the pause menu's x; Update eases toward it, and Pause and Unpause
	/// switch it between pauseMenSt and pauseMenEn.
	/// </summary>
	private Vector3 pauseMenNew = new Vector3(0f,0f,0f);
	
	private Lurch ballScript;
	private DontDestroy dontDestroy;
	private SocialMediaPersistent socialMediaPersistent;
	
	
	/// <summary>
	/// Music volume saved by FadeBGM and restored by FadeInBGM; it stays 0 until a pause has faded
	/// the music.
	/// </summary>
	private float bgmVolume;
	
	private GameObject bgm;
	
	private GameObject[] l;
	
	private Color targColorFilter = new Color(0,0,0,0);
	
	/// <summary>
	/// Scale that FlashScore eases the score panel toward; FlashScoreTarg swings it between 1.1 and
	/// 0.9.
	/// </summary>
	private float flashScoreTarget = 1f;

	private tk2dSprite playButton;

	public GameObject l1;								//Assign in Inspector
	public GameObject l2;								//Assign in Inspector
	public GameObject l3;								//Assign in Inspector
	public GameObject l4;								//Assign in Inspector
	
	private float camAspect;
	
	// Use this for initialization
	void Start () {
		// A scene reached from a paused level would otherwise start with time frozen.
		Time.timeScale = 1f;	//set time scill back to normal and force unpause
		
		cam = camera;
		camAspect = cam.aspect;
		
		// The cage mesh starts hidden here; this script never enables it again.
		cage.GetComponent<MeshRenderer>().enabled = false;
		
		thisT = transform;
		cageAudio = cage.GetComponent<AudioSource>();
		
		allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];	//assigns ALL Scene audio sources so we can search through and activate pausing for those used by the onscreen game.  Audio Sources set to persist are not paused
		_clouds = GameObject.FindGameObjectWithTag("cl").transform;
		_pausePlayButton = paBu.transform;
		origCloudsPos = _clouds.position.y;

		foreach (AudioSource a in allAudioSources) {					//search all audio sources
			// Every source found gets an AudioPaused marker, because Pause and Unpause read that
			// component on each source without a null check.
			if (!a.GetComponent<AudioPaused>()) {
				a.gameObject.AddComponent<AudioPaused>();				//if the audio source is needed to be paused and loses the pause component, either the source is new or has been removed from the list to not persist.  Add the script to allow pausing
			}
		}
		
		bgm = GameObject.FindGameObjectWithTag("bgm");
		ambience = GameObject.FindGameObjectWithTag("bgmC").audio;
		bgmAudio = bgm.audio;
		scorePanelT = scoreIndicator.transform.parent;
		gameMusicOn = PlayerPrefs.GetInt("GameMusic",0);
		// GetInt returns the default 0 when the key is missing, so the absence check is what makes
		// music on by default.
		if (!PlayerPrefs.HasKey("GameMusic")) {
			gameMusicOn = 1;
		}
		
		aud = GetComponent<AudioSource>();			//Set finger sound stuff
		creaks = new AudioClip[15];
		creaks[0] = creak1;
		creaks[1] = creak2;
		creaks[2] = creak3;
		creaks[3] = creak4;
		creaks[4] = creak5;
		creaks[5] = creak6;
		creaks[6] = creak7;
		creaks[7] = creak8;
		creaks[8] = creak9;
		creaks[9] = creak10;
		creaks[10] = creak11;
		creaks[11] = creak12;
		creaks[12] = creak13;
		creaks[13] = creak14;
		creaks[14] = creak15;
		
		fingers = new AudioClip[2];
		fingers[0] = finger1;
		fingers[1] = finger2;
		
		pauseMenT = pauseMenu.transform;
		cageT = cage.transform;
		// Only the x half matters; Rot compares the tap's x with it.
		halfScreenPoint = Screen.width / 2;
		ballScript = ball.GetComponent<Lurch>();
		scoreIndicator.text = startTime.ToString("00.0");
		scoreIndicMat = scoreIndicator.renderer.material;
		// Forces the countdown text fully opaque, since ScoreIndicatorFade may have left the
		// shared material transparent.
		scoreIndicMat.color = new Color(scoreIndicMat.color.r, scoreIndicMat.color.g, scoreIndicMat.color.b, 1f);
		dontDestroy = GameObject.FindGameObjectWithTag("GS").GetComponent<DontDestroy>();
		
		// Must be read before ScreenSetup moves the cage, so it is the scene height and not the
		// layout height.
		origCagePos = cageT.position.y;
		
		// Must run after cageT, scorePanelT and pauseMenT are assigned, since it positions all
		// three.
		ScreenSetup();
		// Copied after ScreenSetup has set pauseMenSt, so the menu starts parked at its closed
		// spot.
		pauseMenNew = pauseMenSt;
		
		StartCoroutine(FadeIn());
		
		socialMediaPersistent = GameObject.FindGameObjectWithTag("FBP").GetComponent<SocialMediaPersistent>();
	
	}
	
	/// <summary>
	/// Lays out the cage, score panel, walls, pause menu and camera for the screen's aspect ratio,
	/// which is width over height here. For example 768 by 1024 gives 0.75 and takes the first
	/// branch, 640 by 960 gives about 0.667 and takes the second, and 9:16 gives 0.5625 and takes
	/// the third. Exactly 0.6 is kept out of the third branch so the fourth handles it. Ratios
	/// outside every band, such as 0.72 or 0.9, leave the objects at their scene positions and
	/// pauseMenSt at its zero default.
	/// </summary>
	private void ScreenSetup () {
		cageT.localScale = new Vector3(newCageSize,newCageSize,newCageSize);
			
		if (camAspect >= 0.75f && camAspect < 0.8f) {
			scorePanelT.position = new Vector3(-1.13f, 3.0f, -15f);
			
			// Exact float equality, so a ratio a little over 0.75 uses the wider start x of 2.07.
			if (camAspect == 0.75f) {
				pauseMenSt = new Vector3(1.98f, -1f, -15f);
			} else if (camAspect > 0.75f) {
				pauseMenSt = new Vector3(2.07f, -1f, -15f);
			}
			
			pauseMenEn = new Vector3(1.06f, -1f, -15f);
			cageT.position = new Vector3(thisT.position.x, 1.58f, 3.45f);
			
			lWall.transform.localPosition = new Vector3(-1.9F, lWall.transform.localPosition.y, lWall.transform.localPosition.z);
			rWall.transform.localPosition = new Vector3(1.93F, rWall.transform.localPosition.y, rWall.transform.localPosition.z);
			tWall.transform.localPosition = new Vector3(tWall.transform.localPosition.x, 2.62F, tWall.transform.localPosition.z);
			
			cam.orthographicSize = 2.34f;
			
		} else if (camAspect >= 0.66f && camAspect < 0.7f) {
			scorePanelT.position = new Vector3(-1.24f, 3.37f, -15f);
			pauseMenSt = new Vector3(2.03f, -1.44f, -15f);
			pauseMenEn = new Vector3(1.12f, -1.13f, -15f);
			cageT.position = new Vector3(thisT.position.x, 1.76f, 3.45f);
			
			lWall.transform.localPosition = new Vector3(-1.95F, lWall.transform.localPosition.y, lWall.transform.localPosition.z);
			rWall.transform.localPosition = new Vector3(2F, rWall.transform.localPosition.y, rWall.transform.localPosition.z);
			tWall.transform.localPosition = new Vector3(tWall.transform.localPosition.x, 2.98F, tWall.transform.localPosition.z);
			
			cam.orthographicSize = 2.73f;
			
		} else if (camAspect >= 0.5f && camAspect < 0.62f && camAspect != 0.6f) {
			scorePanelT.position = new Vector3(-1.15f, 3.77f, -15f);
			
			pauseMenSt = new Vector3(2.06f, -1.8f, -15f);
			pauseMenEn = new Vector3(1.03f, -1.8f, -15f);
			cageT.position = new Vector3(thisT.position.x, 2.05f, 3.45f);
			
			lWall.transform.localPosition = new Vector3(-1.9F, lWall.transform.localPosition.y, lWall.transform.localPosition.z);
			rWall.transform.localPosition = new Vector3(1.93F, rWall.transform.localPosition.y, rWall.transform.localPosition.z);
			tWall.transform.localPosition = new Vector3(tWall.transform.localPosition.x, 3.34F, tWall.transform.localPosition.z);
			
			cam.orthographicSize = 3.1f;
		} else if (camAspect == 0.6f) {
			scorePanelT.position = new Vector3(-1.15f, 3.64f, -15f);
			
			pauseMenSt = new Vector3(1.97f, -1.59f, -15f);
			pauseMenEn = new Vector3(1.03f, -1.598f, -15f);
			cageT.position = new Vector3(thisT.position.x, 2.05f, 3.45f);
			
			lWall.transform.localPosition = new Vector3(-1.9F, lWall.transform.localPosition.y, lWall.transform.localPosition.z);
			rWall.transform.localPosition = new Vector3(1.93F, rWall.transform.localPosition.y, rWall.transform.localPosition.z);
			tWall.transform.localPosition = new Vector3(tWall.transform.localPosition.x, 3.34F, tWall.transform.localPosition.z);
		} else if (camAspect >= 0.62f && camAspect < 0.66f) {
			scorePanelT.position = new Vector3(-1.15f, 3.57f, -15f);
			
			pauseMenSt = new Vector3(2.05f, -1.59f, -15f);
			pauseMenEn = new Vector3(1.16f, -1.598f, -15f);
			cageT.position = new Vector3(thisT.position.x, 2.05f, 3.45f);
			
			lWall.transform.localPosition = new Vector3(-1.9F, lWall.transform.localPosition.y, lWall.transform.localPosition.z);
			rWall.transform.localPosition = new Vector3(1.93F, rWall.transform.localPosition.y, rWall.transform.localPosition.z);
			tWall.transform.localPosition = new Vector3(tWall.transform.localPosition.x, 3.34F, tWall.transform.localPosition.z);
			
		} 
		
		Transform wl = GameObject.FindGameObjectWithTag("wl").transform;
		// Puts the tagged object at the same depth as the cage after the cage has been moved.
		wl.position = new Vector3(wl.position.x,wl.position.y,cageT.position.z);
		
		pauseMenT.position = pauseMenSt;
	}
	
	/// <summary>
	/// Polls every half second instead of each frame; while the level is won and the social GUI is
	/// up, taps are ignored by both Update and Win's menu loop.
	/// </summary>
	IEnumerator StopMouseClick () {
		while(true) {
			if (won && socialMediaPersistent.guiActive) {
				stopMouseClick = true;
			} else {
				stopMouseClick = false;
			}
			yield return new WaitForSeconds(.5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Any tap whose ray hits a collider within 20 units is used as a button press or ignored;
		// only taps that hit nothing can turn the cage.
		if (Input.GetMouseButtonDown(0) && !stopMouseClick) {
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit, 20f)) { //since tapping the restart icon will reload the scene, we need to make sure it doesn't call rotation when the player retrys

				if (hit.collider) {
					if(hit.collider.tag == "r") {	//retry
						Retry ();	
					} else if (hit.collider.tag == "p") {	//pause
						if (!paused) {
							// The play icon is looked up once from the pause button's children and
							// reused by Pause and Unpause.
							if (!playButton) {
								playButton = hit.collider.GetComponentInChildren<tk2dSprite>();
							}
							StartCoroutine(Pause ());
						} else {
							Unpause ();	
						}
					} else if (hit.collider.tag == "m") {	//main menu
						Quit ();
					}
				}
				
			} else {
				// Turning is also blocked until lurchStarted is set from outside, so early taps do
				// nothing.
				if (!won && !failed && !paused && lurchStarted) {
					Rot (Input.mousePosition.x);
				}
			}
		}
		
		// The pause menu eases along x only; with pauseSlideSpeed 10 after Pause and 5 after
		// Unpause, it opens faster than it closes.
		pauseMenT.position = new Vector3(Mathf.Lerp(pauseMenT.position.x, pauseMenNew.x, pauseSlideSpeed * Time.deltaTime), 
											pauseMenT.position.y, pauseMenT.position.z);
		
		// LerpAngle takes the shortest way round, so going from 0 to 315 turns the cage back 45
		// degrees, not forward 315.
		currentEuler = new Vector3(currentEuler.x, currentEuler.y, Mathf.LerpAngle(currentEuler.z, newAngle, speed * Time.deltaTime));
		cageT.eulerAngles = new Vector3(cageT.eulerAngles.x, cageT.eulerAngles.y, currentEuler.z);
	
	}
	
	/// <summary>
	/// Moves cageRot one step around a ring of eight: a tap on the left half adds one and a tap on
	/// the right half takes one away, wrapping 7 to 0 and 0 to 7. The second switch turns the index
	/// into newAngle, so from 0 a right tap gives 7 and 315 degrees, and a left tap gives 1 and 45
	/// degrees.
	/// </summary>
	void Rot (float mousePos) {
		// The first turning tap is what releases the ball and starts the countdown.
		if (!firstTouch) {
			firstTouch = true;
			ball.isKinematic = false;
			StartCoroutine(Timer());
		}
		
		if (!cageAudio.isPlaying) {
			AudioClip rCreak = creaks[Random.Range(0,creaks.Length)];
			cageAudio.clip = rCreak;
			cageAudio.Play();
		}
		switch (cageRot) {
			case 0:
				
				if(mousePos >= halfScreenPoint) {
					cageRot = 7;
				}else if(mousePos < halfScreenPoint) {
					cageRot = 1;
				}
			break;
				
			case 1:
				if(mousePos >= halfScreenPoint) {
					cageRot = 0;
				}else if(mousePos < halfScreenPoint) {
					cageRot = 2;
				}
			break;
				
			case 2:
				if(mousePos >= halfScreenPoint) {
					cageRot = 1;
				}else if(mousePos < halfScreenPoint) {
					cageRot = 3;
				}
			break;
				
			case 3:
				if(mousePos >= halfScreenPoint) {
					cageRot = 2;
				}else if(mousePos < halfScreenPoint ) {
					cageRot = 4;
				}
			break;
				
			case 4:
				if(mousePos >= halfScreenPoint) {
					cageRot = 3;
				}else if(mousePos < halfScreenPoint) {
					cageRot = 5;
				}
			break;
				
			case 5:
				if(mousePos >= halfScreenPoint) {
					cageRot = 4;
				}else if(mousePos < halfScreenPoint) {
					cageRot = 6;
				}
			break;
				
			case 6:
				if(mousePos >= halfScreenPoint) {
					cageRot = 5;
				}else if(mousePos < halfScreenPoint) {
					cageRot = 7;
				}
			break;
				
			case 7:
				if(mousePos >= halfScreenPoint) {
					cageRot = 6;
				}else if(mousePos < halfScreenPoint) {
					cageRot = 0;
				}
			break;
				
		}
		
		switch (cageRot) {
		case 0:
			newAngle = 0f;  
			break;
		case 1:
			newAngle = 45f;  
			break;
		case 2:
			newAngle = 90f;  
			break;
		case 3:
			newAngle = 135f;  
			break;
		case 4:
			newAngle = 180f; 
			break;		
		case 5:
			newAngle = 225f; 
			break;		
		case 6:
			newAngle = 270f; 
			break;		
		case 7:
			newAngle = 315f; 
			break;
		default: 
			
			break;
		}
	}
	
	/// <summary>
	/// Tints colorFilter by filterColor; case 0 and any other value leave targColorFilter at
	/// transparent black.
	/// </summary>
	void SetFilter () {
		switch (filterColor) {
		case 0:		//0 = Clear
			
			break;
		case 1:		//Violet
			targColorFilter = new Color32(0x51, 0x17, 0x50, 0x42);
			
			break;
		case 2:		//Yellow
			targColorFilter = new Color32(0x77, 0x4a, 0x00, 0x49);
			
			break;
		case 3:		//Cyan
			targColorFilter = new Color32(0x32, 0x41, 0x50, 0x56);
			
			break;
		}
		
		colorFilter.color = targColorFilter;
	}
	
	/// <summary>
	/// Lowers the blocker's alpha by 0.1 a frame, so a fully opaque blocker clears in about ten
	/// frames, and only then lets the ball appear.
	/// </summary>
	IEnumerator FadeIn () {
		SetFilter ();
		
		yield return new WaitForSeconds(0.1f);
		while (loadBlocker.color.a > 0) {
			float colA = loadBlocker.color.a;
			colA -= 0.1f;
			loadBlocker.color = new Color (loadBlocker.color.r, loadBlocker.color.g, loadBlocker.color.b, colA);
			yield return null;
		}
		
		ballScript.StartCoroutine(ballScript.Appear());		//Appear the ball
	}
	
	/// <summary>
	/// Takes n as 1 main menu, 2 reload this scene, 3 next, 4 store. It raises the blocker's alpha
	/// by 0.1 a frame until opaque, despawns pooled objects, waits one frame, then restarts the
	/// music if it was stopped and music is on.
	/// </summary>
	IEnumerator FadeOut (int n) {
		loading = true;
		Time.timeScale = 1f;	//always set time scale back to normal on scene change
		while (loadBlocker.color.a < 1) {
			float colA = loadBlocker.color.a;
			colA += 0.1f;
			loadBlocker.color = new Color (loadBlocker.color.r, loadBlocker.color.g, loadBlocker.color.b, colA);
			yield return null;
		}
		dontDestroy.DespawnAll();
		yield return null;
		if (!bgmAudio.isPlaying && gameMusicOn == 1) {
			bgmAudio.Play();
			bgm.GetComponent<AudioPaused>().paused = false;
		}
		switch (n) {
			case 1: //main menu
			Application.LoadLevel("MainMenu");
			break;
			case 2:	//Retry
			Application.LoadLevel(Application.loadedLevel);
			break;
			case 3:	//Next
			// After that special level, the end screen loads only when a score key exists for each
			// of the three acts' level-20 entries.
			if (isAct1L4) {
				if (PlayerPrefs.HasKey("Act 1 20oldScore") || PlayerPrefs.HasKey("Act 1 20highScore")) {
					if (PlayerPrefs.HasKey("Act 2 20oldScore") || PlayerPrefs.HasKey("Act 2 20highScore")) {
						if (PlayerPrefs.HasKey("Act 3 20oldScore") || PlayerPrefs.HasKey("Act 3 20highScore")) {
							Application.LoadLevel("EndScreen");	//Act was completed but has won with 3 stars, load endscreen
						} else {
							Application.LoadLevel("LevSelect"); //Act was completed but player hasn't won with 3 stars yet, load level select
						}
					} else {
						Application.LoadLevel("LevSelect"); //Act was completed but player hasn't won with 3 stars yet, load level select
					}
				} else {
					Application.LoadLevel("LevSelect"); //Act was completed but player hasn't won with 3 stars yet, load level select
				}
			} else {
				// Next means the next build index, so the build order has to match play order.
				Application.LoadLevel(Application.loadedLevel+1);	//Load the next level
			}
			break;
			case 4:	//Store
			Application.LoadLevel("Store");
			break;
		}
	}
	
	/// <summary>
	/// Drops the countdown text's alpha by 0.1 a frame until it is gone.
	/// </summary>
	IEnumerator ScoreIndicatorFade () {
		while (scoreIndicMat.color.a > 0) {
			float colA = scoreIndicMat.color.a;
			colA -= .1f;
			scoreIndicMat.color = new Color(scoreIndicMat.color.r, scoreIndicMat.color.g, scoreIndicMat.color.b, colA);
			yield return null;
		}
	}
	
	/// <summary>
	/// Counts the win menu's score up at 5000 points a second; a final score of 12000 takes 2.4
	/// seconds. Win needs to have run first, since it sets winMenuScore and finalScore.
	/// </summary>
	public IEnumerator ScrollScore () { //ScrollScore is started in WinLoseControl script once WinMenu GameObject Fades into Scene
		while(currScore < finalScore) { //The Lurch pickup is STILL MOVING when this score is calculated.  Just use the timeLeft * 1000f
			currScore = Mathf.MoveTowards(currScore, finalScore, 5000f * Time.deltaTime);
			winMenuScore.text = currScore.ToString("00000");
			yield return null;
		}
	}
	
	/// <summary>
	/// Eases the panel scale toward scorePanelVal at 11 times deltaTime until ScorePanelChange
	/// clears scorePanelDo.
	/// </summary>
	IEnumerator ScorePanel () {	//when win or lose is called, this pumps up the size of the top score panel
		scorePanelDo = true;
		StartCoroutine (ScorePanelChange());
		while (scorePanelDo) {
			scorePanelT.localScale = Vector3.Lerp(scorePanelT.localScale,new Vector3(scorePanelVal.x,scorePanelVal.y, 1f), 11 * Time.deltaTime);
			yield return null;
		}
	}
	
	/// <summary>
	/// Each step changes one axis of the target every 0.04 seconds. The last two steps set both
	/// axes to 0, so the panel shrinks away and the easing stops half a second later.
	/// </summary>
	IEnumerator ScorePanelChange () {	//set how much the panel should jump in size each iteration (10 total, 5 jumps)
		scorePanelVal.x = 1.2f; yield return new WaitForSeconds(0.04f);
		scorePanelVal.y = 1.4f; yield return new WaitForSeconds(0.04f);
		scorePanelVal.x = 0.8f; yield return new WaitForSeconds(0.04f);
		scorePanelVal.y = 0.7f; yield return new WaitForSeconds(0.04f);
		scorePanelVal.x = 1.1f; yield return new WaitForSeconds(0.04f);
		scorePanelVal.y = 1f; yield return new WaitForSeconds(0.04f);
		scorePanelVal.x = 0f; yield return new WaitForSeconds(0.04f);
		scorePanelVal.y = 0f; yield return new WaitForSeconds(0.5f);
		scorePanelDo = false;
	}
	
	/// <summary>
	/// After half a second, hands the rounded score and level name to the persistent social object
	/// and starts its login.
	/// </summary>
	IEnumerator PostScoreFB () {
		yield return new WaitForSeconds(0.5f);
		socialMediaPersistent.score = Mathf.RoundToInt(finalScore);
		socialMediaPersistent.levelName = Application.loadedLevelName;
		socialMediaPersistent.LogIntoFacebook();
		chosenButton = false;
	}
	
	IEnumerator PostScoreTW () {
		yield return new WaitForSeconds(0.5f);
		socialMediaPersistent.score = Mathf.RoundToInt(finalScore);
		socialMediaPersistent.TwitterLogin();
		chosenButton = false;
	}
	
	/// <summary>
	/// Exits at once if the creature is dead or the level already failed, and turns a death into a
	/// failure when Fail has not run yet. Setting won before the one-second wait ends Timer's loop
	/// at once, so timeLeft, and with it the score, is frozen at the moment of the win.
	/// </summary>
	public IEnumerator Win () {
		if (lurchDead || failed) {
			if (lurchDead && !failed) {
				StartCoroutine(Fail ());	
			}
			yield break;
		}
		
		won = true;
		
		StartCoroutine (StopMouseClick ());
		
		yield return new WaitForSeconds(1f);
		
		// timeLeft of 10 gives 10 times 1000 times 1.2, or 12000, which earns two stars below.
		finalScore = (timeLeft * 1000f) * 1.2f; //This will be displayed in the scrolling score sequence.  The actual "finalScore" returned to PlayerPrefs is the (int)finalScore
		
		StartCoroutine (ScorePanel());		//do the top score panel resize
		
		string lName = Application.loadedLevelName;
		
		StartCoroutine (ScoreIndicatorFade ());	//make these GameObjects disappear
		
		Transform menu = PoolManager.Pools["GameStuff"].Spawn(winMenu.transform, new Vector3(0.25f,3f,-15f), Quaternion.identity); //spawns the Win Menu into layout view, but the arrive and scrolling function is done with an animation
		
		PlaySound();
		
		WinLoseMenu winMenuScript = menu.GetComponent<WinLoseMenu>();				//Gets the script
		winMenuScore = winMenuScript.score;
		TextMesh quit = winMenuScript.quit;
		TextMesh retry = winMenuScript.retry;
		TextMesh next = winMenuScript.next;
		chosenButton = false;
		
		Collider qR = quit.collider;
		Collider rR = retry.collider;
		Collider nR = next.collider;
		Collider fb = winMenuScript.fb.collider;
		Collider tw = winMenuScript.tw.collider;
		
		tk2dSprite st1 = winMenuScript.star1;
		tk2dSprite st2 = winMenuScript.star2;
		tk2dSprite st3 = winMenuScript.star3;
		
		float highScore = PlayerPrefs.GetFloat(lName + "oldScore",0f);
		float newHighScore = PlayerPrefs.GetFloat(lName + "highScore",0f);
		
		int fadeNo = 0;
		
		// A new best is saved only when it beats both the "oldScore" and the "highScore" keys for
		// this level.
		if (finalScore > highScore && finalScore > newHighScore) {
			PlayerPrefs.SetFloat(lName + "highScore",finalScore);
			PlayerPrefs.Save();
		}
		
		// Thresholds of 7000, 11000 and 15000 mean about 5.83, 9.17 and 12.5 seconds left; with no
		// added time the most is 15 seconds, or 18000 points.
		if (finalScore >= 7000) {
			fadeNo = 1;
		}
		if (finalScore >= 11000) {
			fadeNo = 2;	
		}
		if (finalScore >= 15000) {
			fadeNo = 3;	
		}
		
		if (fadeNo > 0) {
			winMenuScript.StartCoroutine(winMenuScript.FadeStars(fadeNo));	//star fade
		}
	
		// Polls taps one frame at a time. Quit, retry and next end the loop; the share buttons do
		// not, so the player can share and then still pick a way out.
		while (!chosenButton) {	//buttons are enabled though before the scrolling is finish, set chosenButton to false to eliminate mistouches
		
			if (Input.GetMouseButtonDown(0) && !paused && !stopMouseClick) {
				Ray ray2 = cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit2;
				
				if (Physics.Raycast(ray2, out hit2, 20f)) { //since tapping the restart icon will reload the scene, we need to make sure it doesn't call rotation when the player retrys

					if(hit2.collider) {
						if (hit2.collider == qR) { //quit
							chosenButton = true;	//chosenButton is set back to false pretty much once this animation plays
							winMenuScript.StartCoroutine (winMenuScript.ChosenButton(1));	//slide text off screen
							PlaySound();
							
							while (!winLoseButtonContinue) {
								yield return null;	//wait until the slide animation is finished before transitioning
							}
							
							StartCoroutine(FadeOut (1));
							
							break;
						} else if (hit2.collider == rR) {	//restart
							chosenButton = true;
							winMenuScript.StartCoroutine (winMenuScript.ChosenButton(2));
							PlaySound();
							while (!winLoseButtonContinue) {
								yield return null;
							}
							
							StartCoroutine(FadeOut (2));
							
							break;
						} else if (hit2.collider == nR) {	//next level
							chosenButton = true;
							winMenuScript.StartCoroutine (winMenuScript.ChosenButton(3));
							PlaySound();
							while (!winLoseButtonContinue) {
								yield return null;
							}
							
							StartCoroutine(FadeOut (3));	//Check the FadeOut function to see how it was determined to either load next level or goto endscreen
							
							break;
						} else if (hit2.collider == fb) { //tap facebook
							winMenuScript.StartCoroutine(winMenuScript.ChangeFBScale());	//Animate the FB posting icon
							PlaySound();
							while (!winLoseButtonContinue) {
								yield return null;	//wait until the showing alert is chosen by the player
							}
							// Cleared so the next choice waits for a fresh signal.
							winLoseButtonContinue = false;	//resets
							StartCoroutine(PostScoreFB ());	
						} else if (hit2.collider == tw) { //tap twitter
							winMenuScript.StartCoroutine(winMenuScript.ChangeTwScale());	//Animate the TW posting icon
							PlaySound();
							while (!winLoseButtonContinue) {
								yield return null;	//wait until the showing alert is chosen by the player
							}
							winLoseButtonContinue = false;	//resets
							StartCoroutine(PostScoreTW ());	
						}
					}
					
				}
				
			}
			
			yield return null;
			
		}
		
		// Runs once a choice is made; it sets the earned stars and the score text to their final
		// state even if the fades or the count-up had not finished.
		if (fadeNo >= 1) {
			st1.color = new Color (st1.color.r, st1.color.g, st1.color.b, 1f);
		}
		
		if (fadeNo >= 2) {
			st2.color = new Color (st2.color.r, st2.color.g, st2.color.b, 1f);
		}
		
		if (fadeNo == 3) {
			st3.color = new Color (st3.color.r, st3.color.g, st3.color.b, 1f);
		}
		
		currScore = finalScore;
		winMenuScore.text = currScore.ToString("00000");
		
	}
	
	/// <summary>
	/// Waits one second, then fails the level unless a scene change began meanwhile.
	/// </summary>
	public IEnumerator SawKill () {
		yield return new WaitForSeconds(1f);
		if (!loading) {	//if the draw stuck can't wasn't something that was pressed, then it must have been the saw so fail the player
			StartCoroutine(Fail());
		}
	}
	
	/// <summary>
	/// Opens the lose menu and polls taps until a choice is made. It does nothing if the level is
	/// already won or failed, so the panel animation and the menu run only once.
	/// </summary>
	public IEnumerator Fail() {
		if (failed || won) {
			yield break;
		}
		failed = true;
		StartCoroutine(ScorePanel ());
		StartCoroutine(ScoreIndicatorFade ());
		
		string lName = Application.loadedLevelName;	//Current level played
		
		Transform menu = PoolManager.Pools["GameStuff"].Spawn(loseMenu.transform, new Vector3(0.25f,2.67f,-15f), Quaternion.identity);
		PlaySound();
		WinLoseMenu winMenuScript = menu.GetComponent<WinLoseMenu>();
		TextMesh quit = winMenuScript.quit;
		TextMesh retry = winMenuScript.retry;
		chosenButton = false;
		
		Collider qR = quit.collider;
		Collider rR = retry.collider;
		Collider skipCol = winMenuScript._skipCol;
		Collider storeCol = winMenuScript._storeCol;
		
		// Read once when the menu opens; a skip spent elsewhere during this menu is not seen.
		int skipsLeft = PlayerPrefs.GetInt("Skips",0);
		
		while (!chosenButton) {
			if (!paused && Input.GetMouseButtonDown(0)) {
				Ray ray2 = cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit2;
				
				if (Physics.Raycast(ray2, out hit2, 20f)) {

					if (hit2.collider) {
						if (hit2.collider == qR) {
							chosenButton = true;
							winMenuScript.StartCoroutine (winMenuScript.ChosenButton(1));
							PlaySound();
							
							while (!winLoseButtonContinue) {
								yield return null;
							}
							
							StartCoroutine(FadeOut (1));
							
							break;
						} else if (hit2.collider == rR) {
							chosenButton = true;
							winMenuScript.StartCoroutine (winMenuScript.ChosenButton(2));
							PlaySound();
							while (!winLoseButtonContinue) {
								yield return null;
							}
							
							StartCoroutine(FadeOut (2));
							
							break;
						} else if (hit2.collider == skipCol) {
							chosenButton = true;
							winMenuScript.StartCoroutine (winMenuScript.ChosenButton(4));		
							PlaySound();
							int _fadeTarget = 0;
							
							// A level with either score key already counts as beaten, so skipping
							// it costs nothing.
							if (PlayerPrefs.HasKey(lName + "oldScore") || PlayerPrefs.HasKey(lName + "highScore")) {	//level already beaten, move on to the next one
								_fadeTarget = 3;
							} else if (skipsLeft > 0) {				
								winMenuScript.SkipLevel();											//use a skip and mark the level as beaten with 7,000 points
								// 7000 is exactly the one-star threshold used by Win.
								PlayerPrefs.SetFloat(lName + "highScore",7000);
								PlayerPrefs.Save();
								_fadeTarget = 3;
							} else {
								_fadeTarget = 4;	//go to store									
							}
							
							while(!winLoseButtonContinue) {
								yield return null;
							}
							
							StartCoroutine(FadeOut (_fadeTarget));
						} else if (hit2.collider == storeCol) {		
							chosenButton = true;
							winMenuScript.StartCoroutine (winMenuScript.ChosenButton(5));		
							PlaySound();							
							
							while(!winLoseButtonContinue) {				
								yield return null;					
							}
							
							StartCoroutine(FadeOut (4));
						}		
						
					}
					
				}
				
			}	
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Keeps shakeEat true for 0.1 seconds plus one frame, which is how long the first phase of
	/// CageDown and CloudsDown lasts.
	/// </summary>
	IEnumerator ShakeEat () {
		yield return new WaitForSeconds(0.1f);
		yield return null;
		shakeEat = false;
	}
	
	/// <summary>
	/// Eases the cage toward y 1.8 while shakeEat holds, then toward y 1.1 until it gets there; it
	/// starts CloudsDown so the clouds move in step.
	/// </summary>
	public IEnumerator CageDown () {
		
		shakeEat = true;
		StartCoroutine ("CloudsDown");
		StartCoroutine (ShakeEat());
		
		float targ = 1.8f;
		
		while (shakeEat) {
			cageT.position = Vector3.Lerp(cageT.position, new Vector3(cageT.position.x, targ, cageT.position.z), 2 * Time.deltaTime);
			yield return null;	
		}
		
		targ = 1.1f;
		
		while (cageT.position.y > targ) {
			cageT.position = Vector3.Lerp(cageT.position, new Vector3(cageT.position.x, targ, cageT.position.z), 3 * Time.deltaTime);
			yield return null;	
		}
	}
	
	/// <summary>
	/// Eases the cage back up to the height saved in Start and starts CloudsUp alongside.
	/// </summary>
	public IEnumerator CageUp () {
		StartCoroutine(CloudsUp ());
		StopCoroutine ("CageDown");
		
		while (cageT.position.y < origCagePos) {
			cageT.position = Vector3.Lerp(cageT.position, new Vector3(cageT.position.x, origCagePos, cageT.position.z), 3 * Time.deltaTime);
			yield return null;
		}
	}
	
	/// <summary>
	/// Like CageDown: toward y 0.4 during the shakeEat window, then toward -1.5.
	/// </summary>
	public IEnumerator CloudsDown () {
		
		float targ = 0.4f;
		
		while (shakeEat) {
			_clouds.position = Vector3.Lerp(_clouds.position, new Vector3(_clouds.position.x, targ, _clouds.position.z), 5f * Time.deltaTime);
			yield return null;	
		}
		
		targ = -1.5f;
		
		while (_clouds.position.y > targ) {
			_clouds.position = Vector3.Lerp(_clouds.position, new Vector3(_clouds.position.x, targ, _clouds.position.z), 5f * Time.deltaTime);
			yield return null;	
		}
	}
	
	/// <summary>
	/// Eases the clouds back to the height saved in Start.
	/// </summary>
	public IEnumerator CloudsUp () {
		StopCoroutine ("CloudsDown");
		while (_clouds.position.y < origCloudsPos) {
			_clouds.position = Vector3.Lerp(_clouds.position, new Vector3(_clouds.position.x, origCloudsPos, _clouds.position.z), 5f * Time.deltaTime);
			yield return null;
		}
	}
	
	/// <summary>
	/// Saves the current volume, then takes 0.1 off it each frame while paused; a volume of 1
	/// reaches 0 in ten frames.
	/// </summary>
	IEnumerator FadeBGM () {
		bgmVolume = bgmAudio.volume;
		while (bgmAudio.volume > 0f && paused) {
			bgmAudio.volume -=.1f;
			yield return null;
		}
	}
	
	/// <summary>
	/// Restarts the track and raises it by 0.1 a frame back to the saved volume; with nothing
	/// saved, the loop ends at once.
	/// </summary>
	IEnumerator FadeInBGM () {
		bgmAudio.Play();
		bgm.GetComponent<AudioPaused>().paused = false;
		while (bgmAudio.volume < bgmVolume) {
			bgmAudio.volume +=.1f;
			yield return null;
		}
	}
	
	/// <summary>
	/// Swaps the pause icon for the play icon, slides the menu open and fades the music. The
	/// 0.25-second wait runs before time is frozen, because WaitForSeconds would never finish with
	/// timeScale at 0.
	/// </summary>
	IEnumerator Pause () {
		paused = true;
		
		PlaySound();
		
		playButton.color = new Color(1f, 1f, 1f, 1f);
		paBu.color = new Color(1f, 1f, 1f, 0f); //hide the retry and pause buttons
		_pausePlayButton.localScale = new Vector3(1.38f, 1.38f, 1f);
		
		pauseSlideSpeed = 10;
		pauseMenNew = pauseMenEn;
		ambience.Pause();

		if (gameMusicOn == 1) {
			StartCoroutine(FadeBGM());
		}
		yield return new WaitForSeconds(0.25f);
		// An Unpause during the wait has already undone this pause.
		if (!paused) yield break;
		// From here time is frozen, so the menu slide and the other deltaTime easing in Update
		// stop.
		Time.timeScale = 0f;
		iTween.Stop(cam.gameObject);
		
		foreach (AudioSource audioS in allAudioSources) {
			if(audioS) {
				AudioPaused ap = audioS.GetComponent<AudioPaused>();
				// aud is skipped so that tap sounds still play on the pause menu.
				if (audioS.isPlaying && audioS != aud) {	//Game audio is stopped and game music is paused so it doesn't stop abruptly
					// Each source that was playing is marked in its AudioPaused component so that
					// Unpause resumes only those.
					audioS.Pause();	//can't get rid of this stutter.  no issue on iOS
					ap.paused = true;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Undoes Pause right away: unfreezes time, closes the menu, restores the icons, fades the
	/// music back in and resumes only the sources Pause marked whose objects are still active.
	/// </summary>
	void Unpause () {
		PlaySound();
		_pausePlayButton.localScale = new Vector3(1f, 1f, 1f);
		pauseMenNew = pauseMenSt;
		pauseSlideSpeed = 5;
		
		playButton.color = new Color(1f, 1f, 1f, 0f);
		paBu.color = new Color(1f, 1f, 1f, 1f); //show the retry and pause buttons
		ambience.Play();
		if (gameMusicOn == 1) {
			StartCoroutine(FadeInBGM());
		}
		Time.timeScale = 1f;
		paused = false;
		
		//get BACK all audio sources
		foreach (AudioSource audioS in allAudioSources) {
			if(audioS) {
				AudioPaused ap = audioS.GetComponent<AudioPaused>();
				if (ap.paused && ap.gameObject.activeInHierarchy) {
					ap.paused = false;
					audioS.Play();	//back in permutation	
				}
			}
			
		}
	}
	
	/// <summary>
	/// Plays the tap sound and brings the background audio back in case the level is paused, then
	/// reloads this scene through FadeOut.
	/// </summary>
	void Retry () {
		PlaySound();
		ambience.Play();
		if (gameMusicOn == 1) {
			StartCoroutine(FadeInBGM());
		}
		StartCoroutine(FadeOut (2));
	}
	
	/// <summary>
	/// Same as Retry, but it fades out to the main menu.
	/// </summary>
	void Quit () {
		PlaySound();
		ambience.Play();
		if (gameMusicOn == 1) {
			StartCoroutine(FadeInBGM());
		}
		StartCoroutine(FadeOut (1));
	}
	
	/// <summary>
	/// Adds val seconds to the deadline while Timer runs; at Time.time 10 with a deadline of 18,
	/// AddTime(3) moves it to 21. Once the timer has stopped, it also recomputes timeLeft and
	/// refreshes the display right away.
	/// </summary>
	public void AddTime (int val) {
		if (!timerStopped) {
			startTime += val;	
		} else {
			startTime += val;
			timeLeft = startTime - Time.time;
			scoreIndicator.text = timeLeft.ToString("00.0");
		}
	}
	
	/// <summary>
	/// Pulses the score panel while under five seconds remain, then eases it back to scale 1 if
	/// time has been added, until it reaches 1 or the timer stops.
	/// </summary>
	IEnumerator FlashScore () {
		StartCoroutine(FlashScoreTarg());
		while (belowFiveLeft && !timerStopped) {
			scorePanelT.localScale = Vector3.Lerp(scorePanelT.localScale, new Vector3(flashScoreTarget,flashScoreTarget,1f), 5f * Time.deltaTime);
			yield return null;
		}
		flashScoreTarget = 1f;
		while (!belowFiveLeft && !timerStopped && (scorePanelT.localScale.x != flashScoreTarget)) {
			flashScoreTarget = 1f;
			scorePanelT.localScale = Vector3.Lerp(scorePanelT.localScale, new Vector3(flashScoreTarget,flashScoreTarget,1f), 5f * Time.deltaTime);
			yield return null;
		}
	}
	
	/// <summary>
	/// Flips the pulse target every 0.3 seconds for as long as FlashScore's loop holds, then sets
	/// it back to 1.
	/// </summary>
	IEnumerator FlashScoreTarg () {
		while (belowFiveLeft && !timerStopped) {
			flashScoreTarget = 1.1f;
			yield return new WaitForSeconds(0.3f);
			flashScoreTarget = 0.9f;
			yield return new WaitForSeconds(0.3f);
		}
		flashScoreTarget = 1f;
	}
	
	/// <summary>
	/// Turns the 15-second duration into a deadline; started at Time.time 3, it gives 18, and at
	/// Time.time 10 the display shows 08.0. The loop runs once a frame until time runs out or the
	/// level ends another way.
	/// </summary>
	public IEnumerator Timer () {
		startTime = 15f;
		startTime = Time.time + startTime;
		while (timeLeft > 0 && !won && !failed && !lurchDead) {
			timeLeft = startTime - Time.time;
			
			if (timeLeft < 0) {
				timeLeft = 0;
			}
			
			if (!belowFiveLeft) {
				if (timeLeft < 5f) {
					belowFiveLeft = true;	//one called, this doesn't matter (this check is so the function isn't called every update loop)
					StartCoroutine(FlashScore());
				}
			} else {
				if (timeLeft > 5f) {
					belowFiveLeft = false;	//we won't actually hit this because they will always be 6 or greater, but it is here just in case	
				}
			}
			
			scoreIndicator.text = timeLeft.ToString("00.0");
			yield return null;
		}
		
		timerStopped = true;	//we want to stop the timer from itself calling fail if it has already finished, this is because a "won" can still be calculated and in the fail function the "won" check is the same as the "timerStopped" check so that the score panel doesn't transition twice
		
		if (won) {
			yield break;	
		}
		// Only a countdown that really reached zero destroys the creature; an exit caused by
		// lurchDead skips this and the Fail below.
		if (timeLeft == 0) {
			ballScript.StartCoroutine(ballScript.DestroySelf(gameObject, true));
		}
		if (!lurchDead) {
			StartCoroutine(Fail ());
		}
	}

	/// <summary>
	/// Picks one of the two tap clips at random and plays it on this object's source, the one Pause
	/// leaves alone.
	/// </summary>
	void PlaySound () {
			rFinger = fingers[Random.Range(0,fingers.Length)];
			aud.clip = rFinger;
			aud.Play();
	}
	
}
