using UnityEngine;
using System.Collections;
using Prime31;

public class SocialMediaPersistent : MonoBehaviour {
	
	//social properties
	public string appStoreLink; //shared to FB, use the "copy post link" for this
	public string appName;
	public string levelName;
	public int score;

	//gui alert stuff
	public Transform guiScreen;
	public bool guiActive; //blocks main menu sharing button clicks, wla
	private Transform _gui; //the gui prefab
	private TextMesh _guiText;
	private TextMesh _continue;
	private string _guiHeaderText;

	//camera/screen registration 
	private Rect rect;
	private Rect rect2;

	//screenshot
	private string screenshotFileName = "Screenshot.png";

	//my stuff
	public bool contacting; //the .dll is making a web call
	private bool hasPermissions; //logged in
	private bool fbPosting; //just shared, locks fb gui

	void Start () {
		FacebookCombo.init(); //facebook and twitter plugin
		TwitterCombo.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
		appStoreLink = "https://play.google.com/store/apps/details?id=com.ZenleRen.Miseria&feature=nav_result#?t=W251bGwsMSwxLDMsImNvbS5SYXRKYXJHYW1lcy5NaXNlcmlhIl0.";
		appName = "Miseria";

	}

	void OnEnable() {
		// Listen to facebook events
		FacebookManager.sessionOpenedEvent += FBLoginSuccessful;
		FacebookManager.loginFailedEvent += FBLoginFailed;
		FacebookManager.dialogFailedEvent += FBPostFailed;
		FacebookManager.reauthorizationFailedEvent += FBReauthFailed;
		FacebookManager.reauthorizationSucceededEvent += FBReauthSuccess;
		
		// twitter
		TwitterManager.loginSucceededEvent += TwitterLoginSuccess;
		TwitterManager.loginFailedEvent += TwitterLoginFailed;
		TwitterManager.requestDidFinishEvent += TwitterPostSucceeded;
		TwitterManager.requestDidFailEvent += TwitterPostFailed;
	}
	
	void OnDisable() {
		// Remove all the event handlers
		FacebookManager.sessionOpenedEvent -= FBLoginSuccessful;
		FacebookManager.loginFailedEvent -= FBLoginFailed;
		FacebookManager.dialogFailedEvent -= FBPostFailed;
		FacebookManager.reauthorizationFailedEvent -= FBReauthFailed;
		FacebookManager.reauthorizationSucceededEvent -= FBReauthSuccess;
		
		TwitterManager.loginSucceededEvent -= TwitterLoginSuccess;
		TwitterManager.loginFailedEvent -= TwitterLoginFailed;
		TwitterManager.requestDidFinishEvent -= TwitterPostSucceeded;
		TwitterManager.requestDidFailEvent -= TwitterPostFailed;
	}
	
	// used for all prime31 completion handlers
	void completionHandler( string error, object result ) {
		fbPosting = false;
		if( error != null ){
			contacting = false;
			_guiText.text = "Post Failed"; //report to user
		} else { 
			Utils.logObject( result );
			FBPostSuccessful ();
		}
 	}

	public void Screenshot () {
		Application.CaptureScreenshot (screenshotFileName);
	}

	//FB stuff
	public void LogIntoFacebook() { //share button
		if (fbPosting)
			return;
		fbPosting = true;
		contacting = true;
		bool isSessionValid = FacebookCombo.isSessionValid ();
		OpenAlert ("Facebook");
		if (!isSessionValid) { //if not logged in yet
			string[] readPermissions = { "email" };
			FacebookCombo.loginWithReadPermissions( readPermissions );
			//wait for facebook's login callback to call stuff
		}
		else //if logged in previously
			PlayerIsLoggedIn_FBPostToWall ();
	}

	void PlayerIsLoggedIn_FBPostToWall() { //we're logged in, post already
		contacting = true;
		//our desput is this text, the app store link, and the caption text
		Facebook.instance.postMessageWithLink( "I just got " + score.ToString() + "pts on " + appName + "!", appStoreLink, "Check out Miseria on the AppStore!", completionHandler );
	}

	void FBLoginSuccessful() { //facebook calls us here
		if (!hasPermissions) { //check permissions very once we login)
			var permissions = FacebookCombo.getSessionPermissions();
			if (permissions.Count > 1) {
				hasPermissions = true;
			}
		}
		if (!hasPermissions) {
			var list = new string[] { "publish_actions", "publish_stream" };
			FacebookCombo.reauthorizeWithPublishPermissions (list, FacebookSessionDefaultAudience.Everyone); //get write permisions -> triggers callback on auth?
		}
		else //publish permission already granted
			PlayerIsLoggedIn_FBPostToWall ();
	}

	void FBLoginFailed (P31Error error) {
		fbPosting = false;
		contacting = false;
		_guiText.text = "Login Failed"; //update user
	}


	void FBPostSuccessful() {
		contacting = false;
		_guiText.text = "Post Successful";
		int times = PlayerPrefs.GetInt ("SocialMediaShares", 0); //inc social medai particle counter for facebook and twitter
		times += 1;
		PlayerPrefs.SetInt ("SocialMediaShares", times);
	}

	void FBPostFailed (P31Error error) {
		fbPosting = false;
		contacting = false;
		_guiText.text = "Post Failed";
	}

	void FBReauthSuccess() { //reauth tgot,post
		hasPermissions = true;
		PlayerIsLoggedIn_FBPostToWall ();
	}

	void FBReauthFailed (P31Error error) {
		hasPermissions = false;
		FBLoginFailed (error);
	}

	public void FB_Logout() { //if user wants to logout, never need it tho
		FacebookCombo.logout();
	}

	void OpenAlert (string _site) { //spawn guiAlert (all gui stuff here is nasty!)
		guiActive = true; //stop tutorial and main menu button clicks
		_gui = PoolManager.Pools["GameStuff"].Spawn(guiScreen, new Vector3(0, 1.297703f, Camera.main.transform.position.z + 1.5f), Quaternion.identity);
		_guiText = GameObject.FindGameObjectWithTag ("guiT").GetComponent<TextMesh> ();
		_guiText.text = "contacting " + _site + "..."; //update gui
		StartCoroutine (CheckAlertClick ()); //wait for call back on network call
	}

	IEnumerator CheckAlertClick () {
		bool _guiClicked = false;
		Camera cam = Camera.main; //check for gui click
		GameObject off = GameObject.FindGameObjectWithTag ("theGUI");
		GameObject on = GameObject.FindGameObjectWithTag ("theGUIOn");
		off.SetActive(false);
		on.SetActive(false);

		while (contacting) {
			yield return null; //wait for the hit from .dll to callback
		}
		//open up gui for ending and waiting for click
		off.SetActive(true);
		on.SetActive(true);
		_continue = GameObject.FindGameObjectWithTag ("guiTC").GetComponent<TextMesh> ();
		_continue.text = "Continue";
		while (!_guiClicked) {
            if (Input.GetMouseButtonDown(0)) {
                Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 5f) && hit.collider) {
					if (hit.collider == off.collider) {
						StartCoroutine ("GUIMouseDown", hit.collider);
						_guiClicked = true;
					}
                }
            }
			yield return null;
		}
	}

	IEnumerator GUIMouseDown(Collider button) {
		button.gameObject.SetActive(false);
		bool _guiClicked = false;
		while (!_guiClicked) {
			if (Input.GetMouseButtonUp(0)) {
				_guiClicked = true;
				button.gameObject.SetActive(true);
			}
			yield return null;
		}
		_continue.text = null;
		PoolManager.Pools["GameStuff"].Despawn (_gui);
		guiActive = false;
	}


	//Twitter stuff
	public void TwitterLogin() { //twitter on button press, nasty but working gui stuff like the fb ones
		contacting = true;
		bool isLoggedIn = TwitterCombo.isLoggedIn ();
		OpenAlert ("Twitter");
		if (!isLoggedIn) {
			TwitterCombo.showLoginDialog (); //call stuff back
		}
		else
			PlayerIsLoggedIn_TwitterPostToWall ();
	}

	void PlayerIsLoggedIn_TwitterPostToWall() {
		contacting = true;
		TwitterCombo.postStatusUpdate("I just got " + score + "pts on " + appName + "! " + appStoreLink); //post
	}

	void TwitterPostSucceeded (object result) { //states, and particle
		contacting = false;
		_guiText.text = "Post Successful";
		int times = PlayerPrefs.GetInt ("SocialMediaShares", 0);
		times += 1;
		PlayerPrefs.SetInt ("SocialMediaShares", times);
	}

	void TwitterPostFailed (string error) {
		contacting = false;
		_guiText.text = "Post Failed";
	}

	void TwitterLoginSuccess (string username) { //post
		PlayerIsLoggedIn_TwitterPostToWall ();
	}

	void TwitterLoginFailed (string error) { //states
		contacting = false;
		_guiText.text = "Login Failed";
	}
}
