/*
 * Runs an in-app store screen that sells packs of 3, 10 or 20 skips. Start initializes the IAP
 * wrapper, and product data is only requested once the billing-supported event fires; taps are
 * found by raycast in Update and routed to a purchase or to the menu button. A successful purchase
 * consumes the product and adds the pack size to the "Skips" count in PlayerPrefs. Every result
 * appears in a pooled alert, and while it shows, only its dismiss object responds. The flags
 * _canClick and _waitingForContinue carry this input state between Update and the coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StorePage : MonoBehaviour {
	
	/// <summary>
	/// Compared by reference with the raycast hit in Update; each skip collider maps to one pack
	/// size and one product ID.
	/// </summary>
	public Collider _3Skip;
	public Collider _10Skip;
	public Collider _20Skip;
	public Collider _restoreTransactions;
	public Collider _menu;

	private Camera _cam;

	private bool _canClick = true;
	/// <summary>
	/// Target scale that ChangeScaleButton eases _menuPanel toward each frame; WobbleButton moves
	/// these values and ends by returning both to this resting value.
	/// </summary>
	private float _xVal = 1.430711f;
	private float _yVal = 1.430711f;
	
	/// <summary>
	/// True while an alert with a Continue button is up; Update then ignores the store colliders
	/// and only checks the alert's dismiss object.
	/// </summary>
	private bool _waitingForContinue = false;
	/// <summary>
	/// Set when the product data request calls back; Purchase refuses to start before then.
	/// </summary>
	private bool _canPurchase = false;
	
	/// <summary>
	/// Replaced in Start by the IDs sent to the store.
	/// </summary>
	private string _3SkipID = "_3Skip";
	private string _10SkipID = "_10Skip";
	private string _20SkipID = "_20Skip";
	private TextMesh _alertText;
	private TextMesh _continue;

	private Transform _alertInstance;
	
	public tk2dSprite _loadBlocker;
	public Transform _alert;
	
	public Transform _menuPanel;
	
	/// <summary>
	/// Found by tag in ShowAlert; off's collider acts as the alert's Continue button.
	/// </summary>
	private GameObject off;
	private GameObject on;
	/// <summary>
	/// Pack size of the purchase in progress, or 0 when none; purchaseSuccessful credits this many
	/// skips.
	/// </summary>
	private int _currentPurchase = 0;
	
	public TextMesh _skipsLeftIndicator;
	
	private bool billingSupported;
	
	/// <summary>
	/// Pairing these subscriptions with OnDisable keeps the static events from calling into a
	/// disabled or destroyed page.
	/// </summary>
	void OnEnable() {
		// Listen to billing events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
	}
	
	
	void OnDisable() {
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
	}
	
	void Start() {
		_cam = camera;
		
		string _key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		IAP.init(_key);
		
		_3SkipID = "3skips";
		_10SkipID = "10skips";
		_20SkipID = "20skips";
		
		// With no saved value the indicator reads "0 skips left".
		int skipsAccrued = PlayerPrefs.GetInt("Skips", 0);
		
		_skipsLeftIndicator.text = skipsAccrued.ToString() + " skips left";
		
		StartCoroutine(FadeIn());
	}
	
	/// <summary>
	/// Started from billingSupportedEvent; the callback logs the returned list and then enables
	/// purchasing.
	/// </summary>
	void GetProductData(){
		var productIds = new string[] { _3SkipID, _10SkipID, _20SkipID };
		var nonConsumableProductIds = new string[]{_3SkipID, _10SkipID, _20SkipID};
		
		IAP.requestProductData( nonConsumableProductIds, productIds, productList =>
		     {
	 			// productList will be null if the IAP Service is not running or if the network cannot be reached
				Prime31.Utils.logObject( productList );
		 		_canPurchase = true;
		 	}
		 );
	}
	
	void Update(){

		if( Input.GetMouseButtonDown(0) && _canClick == true){
			
			RaycastHit hit;
			Ray ray = _cam.ScreenPointToRay(Input.mousePosition);
			
			// Only colliders within 20 units of the camera along the tap ray count.
			if(Physics.Raycast(ray,out hit, 20)){
				if(hit.collider){
					if(!_waitingForContinue){
						//	purchase UI elements
						if(hit.collider == _3Skip){
							// Clearing _canClick blocks further taps until Purchase or EndAlert
							// turns it back on.
							_canClick = false;
							_currentPurchase = 3;
							Purchase(_3SkipID);
						}else if( hit.collider == _10Skip ){
							_canClick = false;
							_currentPurchase = 10;
							Purchase(_10SkipID);
						}else if( hit.collider == _20Skip ){
							_canClick = false;
							_currentPurchase = 20;
							Purchase(_20SkipID);
						}else if( hit.collider == _menu ){
							// The wobble ends in FadeOut, which loads MainMenu, so clicks stay off
							// from here on.
							StartCoroutine(WobbleButton());
							
							//VERY IMPORTANT to unbindService when leaving the IAB screen.
							GoogleIAB.unbindService();
							_canClick = false;
						}
					}else{
					
					//	dissmiss popup
						if( hit.collider == off.collider ){
							_canClick = false;
							_waitingForContinue = false;
							// CloseAlert waits for the mouse release before despawning the alert.
							StartCoroutine(CloseAlert(off.collider));
						}
					}
				}
			}
		}
	}
	
	void billingSupportedEvent()
	{
		billingSupported = true;
	
		GetProductData();
	}
	
	void billingNotSupportedEvent( string error )
	{
		billingSupported = false;
		StartCoroutine(FadeIn());
	}
	
	void Purchase(string productId){
		if(!_canPurchase){
			StartCoroutine(EndAlert("purchase unavailable"));
			return;
		}
		
		_canClick = true;
		
		if(!billingSupported){
			StartCoroutine(EndAlert("Billing not supported"));	
		}else{
			// The callback's flag picks the success or failure path; only success credits skips.
			IAP.purchaseConsumableProduct(productId, didSucceed => 
				{
					if (didSucceed)
						purchaseSuccessful();
					else{
						
						purchaseFailed();
					}
				}
			);
		}
	}
	
	/// <summary>
	/// Spawns the alert from the "GameStuff" pool 1.5 units in front of the camera, then finds its
	/// text and buttons by tag and hides the buttons until EndAlert shows them.
	/// </summary>
	void ShowAlert(string _alertTextString){
		
		_alertInstance = PoolManager.Pools[ "GameStuff" ].Spawn(_alert, new Vector3(0f, 0.17f, _cam.transform.position.z + 1.5f), Quaternion.identity);
		_alertText = GameObject.FindGameObjectWithTag("guiT").GetComponent<TextMesh>();
		_alertText.text = _alertTextString;
		
		off = GameObject.FindGameObjectWithTag("theGUI");
		on = GameObject.FindGameObjectWithTag("theGUIOn");
		off.SetActive(false);
		on.SetActive(false);
		
	}
	
	void productListFailedEvent(){
		StartCoroutine(EndAlert("Product List Failed"));
		StartCoroutine(FadeIn());
	}
	
	/// <summary>
	/// EndAlert runs synchronously up to its first yield, so _currentPurchase is still set here and
	/// only cleared next frame. Example: 5 saved skips plus a 10 pack stores 15 and shows "15 skips
	/// left".
	/// </summary>
	void purchaseSuccessful(){
		StartCoroutine(EndAlert("Purchase Successful"));
		
		if(_currentPurchase != 0){
			ConsumePurchase(_currentPurchase);
			
			int curPurchasesLeft = PlayerPrefs.GetInt("Skips", 0);
			curPurchasesLeft += _currentPurchase;
			
			//save to disk
			PlayerPrefs.SetInt("Skips", curPurchasesLeft);
			
			_skipsLeftIndicator.text = curPurchasesLeft.ToString() + " skips left";
		}
		
	}
	
	/// <summary>
	/// Maps a pack size back to its product ID; any other value does nothing.
	/// </summary>
	void ConsumePurchase(int n){
		switch(n){
		case 3:
			GoogleIAB.consumeProduct(_3SkipID);
			break;
		case 10:
			GoogleIAB.consumeProduct(_10SkipID);
			break;
		case 20:
			GoogleIAB.consumeProduct(_20SkipID);
			break;
		}
	}
	
	void purchaseFailed(){
		StartCoroutine(EndAlert("Purchase Failed"));
	}
	
	void purchaseCancelled(string error){
		StartCoroutine(EndAlert("Purchase Cancelled"));
	}
	
	/// <summary>
	/// Reuses the current alert or spawns an empty one, fills in the message and shows the Continue
	/// button.
	/// </summary>
	IEnumerator EndAlert(string newText){
		if(!_alertInstance){
			ShowAlert(string.Empty);
		}
		_alertText.text = newText;
		
		off.SetActive(true);
		on.SetActive(true);
		
		_continue = GameObject.FindGameObjectWithTag("guiTC").GetComponent<TextMesh>();
		_continue.text = "Continue";
		
		_canClick = true;
		_waitingForContinue = true;
		
		yield return null;
		_currentPurchase = 0;
	}
	
	/// <summary>
	/// Hiding the button until the mouse is released keeps the same press from reaching the objects
	/// behind the store.
	/// </summary>
	IEnumerator CloseAlert(Collider button){
		button.gameObject.SetActive(false);
		
		//to avoid press events incorrectly propogating through to tiles on the back of the iap screen
		bool _guiClicked = false;
		while(!_guiClicked){
			if(Input.GetMouseButtonUp(0)){
				_guiClicked = true;
				button.gameObject.SetActive(true);
			}
			yield return null;
		}
		
		_continue.text = null;
		_canClick = true;
		
		PoolManager.Pools[ "GameStuff" ].Despawn(_alertInstance);
		_alertInstance = null;
	}
	
	/// <summary>
	/// Removes 0.1 alpha per frame, so a fully opaque blocker clears in about ten frames.
	/// </summary>
	IEnumerator FadeIn(){
		while(_loadBlocker.color.a > 0){
			_loadBlocker.color = new Color(0, 0, 0, _loadBlocker.color.a - .1f);
			yield return null;
		}
	}
	
	IEnumerator FadeOut(){
		while(_loadBlocker.color.a < 1){
			_loadBlocker.color = new Color(0, 0, 0, _loadBlocker.color.a + .1f);
			yield return null;
		}
		
		Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// Steps through scale targets over about 0.29 seconds of waits; the scale coroutine it starts
	/// never stops, so it runs until the scene changes.
	/// </summary>
	IEnumerator WobbleButton()
	{
		audio.Play();
		
		StartCoroutine(ChangeScaleButton());
		
		_yVal = 1.75f;
		yield return new WaitForSeconds (.03f);
		_xVal = 1.65f;
		yield return new WaitForSeconds (.03f);
		_yVal = 1f;
		yield return new WaitForSeconds (.02f);
		_xVal = 1.1f;

		yield return new WaitForSeconds (.04f);
		_yVal = 1.55f;
		yield return new WaitForSeconds (.03f);
		_xVal = 1.45f;
		yield return new WaitForSeconds (.05f);
		_yVal = 1.2f;
		yield return new WaitForSeconds (.02f);
		_xVal = 1.3f;
		yield return new WaitForSeconds (.03f);
		_yVal = 1.430711f;
		yield return new WaitForSeconds (.04f);
		_xVal = 1.430711f;
		
		StartCoroutine(FadeOut());
	}
	
	IEnumerator ChangeScaleButton(){
		while(true){
			// At 60 fps, 8 * deltaTime closes about 13% of the gap to the target each frame.
			_menuPanel.localScale = Vector3.Lerp(_menuPanel.localScale, new Vector3(_xVal, _yVal, 1), 8 * Time.deltaTime);
			yield return null;
		}
	}
	
}
