/*
 * Drives the end-of-level menu's pop-in animation, its star reveal and the feedback when a button
 * is pressed. Each element's scale is eased every frame in Update toward a pair of x/y target
 * fields, and coroutines rewrite those targets in timed steps to make a squash-and-stretch bounce.
 * Whether the win layout (next, fb, tw, stars) or the lose layout (skip and store panels) is used
 * depends on whether the next text field is assigned. OnSpawned must run first, because it fetches
 * Control from the main camera and zeroes every target. When the bounce coroutines finish, they
 * set winLoseButtonContinue on Control.
 */
using UnityEngine;
using System.Collections;

public class WinLoseMenu : MonoBehaviour {
	private bool isWin = false;
	private Control cScript;
	public Transform scoreT,quitT,retryT,nextT,fb,tw,skipPanel,storePanel;
	public tk2dSprite star1,star2,star3;
	private float speed = 12f;
	public Collider _skipCol,_storeCol;
	public TextMesh scoreField,score,quit,retry,next,skipText,skipTextTop,skipNextText;
	/// <summary>
	/// Target scales in pairs. The unsuffixed pair is for the score, or for the pressed button once
	/// one is chosen; Q is quit, R retry, N next, F fb, T tw, S the skip panel and St the store
	/// panel. Coroutines only write these, and Update does the easing.
	/// </summary>
	private float xVal,yVal,xValQ,yValQ,xValR,yValR,xValN,yValN,xValF,yValF,xValT,yValT,xValS,yValS,xValSt,yValSt;
	private Transform targ;
	public bool isLose;
	/// <summary>
	/// Set once a button is pressed. From then on Update stops easing the score, and the unsuffixed
	/// targets drive the pressed button through Chose.
	/// </summary>
	bool chosen = false;
	int skipsLeft;

	void OnSpawned(){
		cScript = Camera.main.GetComponent<Control>(); 

		float _aspect = Camera.main.aspect;
		// The comparison is exact, so only an aspect of exactly 0.75, such as a 768 by 1024
		// portrait screen, gets the enlarged menu. Other aspects leave the scale untouched.
		if(_aspect == 0.75f){
			transform.localScale = new Vector3(1.56f,1.56f,1);
		}
		isWin = false;
		chosen = false;
		targ = null;

		// Every target starts at zero and the scales below are zeroed too, so each element stays
		// hidden until its own bounce coroutine gives it a target.
		xVal = 0;
		yVal = 0;
		xValQ = 0;
		yValQ = 0;
		xValR = 0;
		yValR = 0;
		xValN = 0;
		yValN = 0;
		xValF = 0;
		yValF = 0;
		xValT = 0;
		yValT = 0;
		xValS = 0;
		yValS = 0;
		xValSt = 0;
		yValSt = 0;

		scoreT.localScale = new Vector3(0,0,1);
		quitT.localScale = new Vector3(0,0,1);
		retryT.localScale = new Vector3(0,0,1);


		// A TextMesh tests true only when it is assigned and not destroyed, so the prefab's wiring
		// of next selects the win layout. isLose, which Expand reads, is a separate inspector
		// flag.
		if(next){
			nextT.localScale = new Vector3(0,0,1);
			fb.localScale = new Vector3(0,0,1);
			tw.localScale = new Vector3(0,0,1);
			score.text = null;
			isWin = true;

			star1.color = new Color(1,1,1,0);
			star2.color = new Color(1,1,1,0);
			star3.color = new Color(1,1,1,0);
		}else{
			skipPanel.localScale = new Vector3(0,0,1);
			storePanel.localScale = new Vector3(0,0,1);
			LoseText();
		}
		StartCoroutine(Expand());
	}

	/// <summary>
	/// Waits one second, then fades in the first n stars one after another at 0.1 alpha per frame,
	/// about ten frames each. With n = 2, star1 and then star2 appear and star3 stays hidden; n of
	/// 0 or less shows none. It must be started with StartCoroutine.
	/// </summary>
	public IEnumerator FadeStars(int n){
		yield return new WaitForSeconds(1f);
		if(n>=1){
			while(star1.color.a<1){
				float colA = star1.color.a;
				colA += .1f;
				star1.color = new Color(star1.color.r,star1.color.g,star1.color.b,colA);
				yield return null;
			}
		}
		if(n>=2){
			while(star2.color.a<1){
				float colA = star2.color.a;
				colA += .1f;
				star2.color = new Color(star2.color.r,star2.color.g,star2.color.b,colA);
				yield return null;
			}
		}
		if(n>=3){
			while(star3.color.a<1){
				float colA = star3.color.a;
				colA += .1f;
				star3.color = new Color(star3.color.r,star3.color.g,star3.color.b,colA);
				yield return null;
			}
		}
	}

	void Update(){
		if(!chosen){
			// The Lerp factor is 12 times the frame time, which closes about 0.2 of the remaining
			// gap per frame at 60 fps. A frame longer than 1/12 s snaps straight to the target,
			// because Lerp clamps its factor to 1.
			scoreT.localScale = Vector3.Lerp(scoreT.localScale,new Vector3(xVal,yVal,1),speed*Time.deltaTime);
		}
		quitT.localScale = Vector3.Lerp(quitT.localScale,new Vector3(xValQ,yValQ,1),speed*Time.deltaTime);
		retryT.localScale = Vector3.Lerp(retryT.localScale,new Vector3(xValR,yValR,1),speed*Time.deltaTime);

		if(isWin){
		fb.localScale = Vector3.Lerp(fb.localScale,new Vector3(xValF,yValF,1),speed*Time.deltaTime);
		tw.localScale = Vector3.Lerp(tw.localScale,new Vector3(xValT,yValT,1),speed*Time.deltaTime);
		nextT.localScale = Vector3.Lerp(nextT.localScale,new Vector3(xValN,yValN,1),speed*Time.deltaTime);
		}else{
			skipPanel.localScale = Vector3.Lerp(skipPanel.localScale,new Vector3(xValS,yValS,1),speed*Time.deltaTime);
			storePanel.localScale = Vector3.Lerp(storePanel.localScale,new Vector3(xValSt,yValSt,1),speed*Time.deltaTime); 
		}
	}

	void LoseText(){
		// The integer form of Random.Range excludes its upper bound, so i is 0, 1 or 2 and each
		// message is equally likely.
		int i = Random.Range(0,3);
		switch(i){
		case 0:
			scoreField.text = "Try again!";
			break;
		case 1:
			scoreField.text = "Keep trying!";
			break;
		case 2:
			scoreField.text = "You lose!";
			break;
		}

		string lvl = Application.loadedLevelName;
		// A level with neither saved key counts as unfinished. For a level named Level3, those
		// keys are Level3oldScore and Level3highScore. An unfinished level shows the remaining
		// skips; otherwise the skip panel shows NEXT instead.
		if(!PlayerPrefs.HasKey(lvl+"oldScore") && !PlayerPrefs.HasKey(lvl+"highScore")){
			// skipsLeft is loaded only in this branch, and SkipLevel decrements whatever value it
			// holds.
			skipsLeft = PlayerPrefs.GetInt("Skips",0);
			skipText.text = "("+skipsLeft.ToString()+" left)";

			skipNextText.text = null;
			skipTextTop.text = "skip level";
		}
		else{
			skipText.text = null;
			skipTextTop.text = null;

			skipNextText.text = "NEXT";
		}
	}

	public void SkipLevel(){
		// There is no lower bound here, so from 0 the saved count becomes -1. Any check that a
		// skip remains has to happen before this call.
		skipsLeft --;
		PlayerPrefs.SetInt("Skips",skipsLeft);
		skipText.text = "("+skipsLeft.ToString()+" left)";
	}

	/// <summary>
	/// Maps n to the pressed element: 1 quit, 2 retry, 3 next, 4 skip panel, 5 store panel. Any
	/// other value leaves targ unchanged, which is null after a fresh spawn. Chose is started first
	/// so the faster 0.02 s squash sequence below lands on that element. The flag is set about 0.28
	/// s later.
	/// </summary>
	public IEnumerator ChosenButton(int n){
		switch(n){
		case 1:
			targ = quitT;
			break;
		case 2:
			targ = retryT;
			break;
		case 3:
			targ = nextT;
			break;
		case 4:
			targ = skipPanel;
			break;
		case 5:
			targ = storePanel;
			break;
		}
		StartCoroutine(Chose());
		
		xVal = .8f;
		yield return new WaitForSeconds(.02f);
		yVal = .7f;
		yield return new WaitForSeconds(.02f);
		xVal = 1.2f;
		yield return new WaitForSeconds(.02f);
		yVal = 1.1f;
		yield return new WaitForSeconds(.02f);
		xVal = .8f;
		yield return new WaitForSeconds(.02f);
		yVal = .9f;
		yield return new WaitForSeconds(.02f);
		xVal = 1.1f;
		yield return new WaitForSeconds(.02f);
		yVal = 1.05f;
		yield return new WaitForSeconds(.02f);
		xVal = .95f;
		yield return new WaitForSeconds(.02f);
		yVal = .85f;
		yield return new WaitForSeconds(.02f);
		xVal = 1;
		yield return new WaitForSeconds(.02f);
		yVal = 1;
		yield return new WaitForSeconds(.06f);
		cScript.winLoseButtonContinue = true;
	}

	IEnumerator Chose(){
		chosen = true;
		// This loop ends only when chosen turns false, and in this class that happens only in
		// OnSpawned.
		while(chosen){
			targ.localScale = Vector3.Lerp(targ.localScale,new Vector3(xVal,yVal,1),speed*Time.deltaTime);
			yield return null;
		}
	}

	/// <summary>
	/// Each element's bounce starts 0.15 s after the previous one. In a win: score at 0, quit 0.15,
	/// retry 0.30, next 0.45, fb 0.60 and tw 0.75 s. With isLose set, skip and store come in at
	/// 0.15 and 0.30, and quit, retry and next move to 0.45, 0.60 and 0.75.
	/// </summary>
	IEnumerator Expand(){
		StartCoroutine(ChangeScale());
		if(isLose){
			yield return new WaitForSeconds(.15f);
			StartCoroutine(ChangeSkipScale());
			yield return new WaitForSeconds(.15f);
			StartCoroutine(ChangeStoreScale());
		}
		yield return new WaitForSeconds(.15f);
		StartCoroutine(ChangeQuitScale());
		yield return new WaitForSeconds(.15f);
		StartCoroutine(ChangeRetryScale());
		if(isWin){
			yield return new WaitForSeconds(.15f);
			StartCoroutine(ChangeNextScale());
			yield return new WaitForSeconds(.15f);
			StartCoroutine(ChangeFBScale());
			yield return new WaitForSeconds(.15f);
			StartCoroutine(ChangeTwScale());
		}else{
			yield return new WaitForSeconds(.15f);
			StartCoroutine(ChangeNextScale());
		}
	}

	/// <summary>
	/// The key frames alternate between x and y, so one axis stretches while the other lags,
	/// overshooting less each time before settling at 1. Because Update's easing smooths the jumps,
	/// the shown scale never quite reaches the extremes. The run takes 0.46 s. A win then starts
	/// ScrollScore on the Control component, so that coroutine belongs to Control and not to this
	/// menu.
	/// </summary>
	IEnumerator ChangeScale(){
		xVal = 1.2f;
		yield return new WaitForSeconds(.04f);
		yVal = 1.3f;
		yield return new WaitForSeconds(.04f);
		xVal = .8f;
		yield return new WaitForSeconds(.04f);
		yVal = .7f;
		yield return new WaitForSeconds(.04f);
		xVal = 1.1f;
		yield return new WaitForSeconds(.04f);
		yVal = 1.2f;
		yield return new WaitForSeconds(.04f);
		xVal = .8f;
		yield return new WaitForSeconds(.04f);
		yVal = .9f;
		yield return new WaitForSeconds(.04f);
		xVal = 1.1f;
		yield return new WaitForSeconds(.04f);
		yVal = 1.05f;
		yield return new WaitForSeconds(.04f);
		xVal = 1;
		yVal = 1;
		yield return new WaitForSeconds(.06f);
		if(isWin){
			cScript.StartCoroutine(cScript.ScrollScore());
		}
	}
	/// <summary>
	/// Same key frames as ChangeScale, applied to the quit targets. It takes 0.4 s and has no
	/// follow-up step.
	/// </summary>
	IEnumerator ChangeQuitScale(){
		xValQ = 1.2f;
		yield return new WaitForSeconds(.04f);
		yValQ = 1.3f;
		yield return new WaitForSeconds(.04f);
		xValQ = .8f;
		yield return new WaitForSeconds(.04f);
		yValQ = .7f;
		yield return new WaitForSeconds(.04f);
		xValQ = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValQ = 1.2f;
		yield return new WaitForSeconds(.04f);
		xValQ = .8f;
		yield return new WaitForSeconds(.04f);
		yValQ = .9f;
		yield return new WaitForSeconds(.04f);
		xValQ = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValQ = 1.05f;
		yield return new WaitForSeconds(.04f);
		xValQ = 1;
		yValQ = 1;
	}

	IEnumerator ChangeSkipScale(){
		xValS = 1.2f;
		yield return new WaitForSeconds(.04f);
		yValS = 1.3f;
		yield return new WaitForSeconds(.04f);
		xValS = .8f;
		yield return new WaitForSeconds(.04f);
		yValS = .7f;
		yield return new WaitForSeconds(.04f);
		xValS = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValS = 1.2f;
		yield return new WaitForSeconds(.04f);
		xValS = .8f;
		yield return new WaitForSeconds(.04f);
		yValS = .9f;
		yield return new WaitForSeconds(.04f);
		xValS = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValS = 1.05f;
		yield return new WaitForSeconds(.04f);
		xValS = 1;
		yValS = 1;
	}

	IEnumerator ChangeStoreScale(){
		xValSt = 1.2f;
		yield return new WaitForSeconds(.04f);
		yValSt = 1.3f;
		yield return new WaitForSeconds(.04f);
		xValSt = .8f;
		yield return new WaitForSeconds(.04f);
		yValSt = .7f;
		yield return new WaitForSeconds(.04f);
		xValSt = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValSt = 1.2f;
		yield return new WaitForSeconds(.04f);
		xValSt = .8f;
		yield return new WaitForSeconds(.04f);
		yValSt = .9f;
		yield return new WaitForSeconds(.04f);
		xValSt = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValSt = 1.05f;
		yield return new WaitForSeconds(.04f);
		xValSt = 1;
		yValSt = 1;
	}

	IEnumerator ChangeRetryScale(){
		xValR = 1.2f;
		yield return new WaitForSeconds(.04f);
		yValR = 1.3f;
		yield return new WaitForSeconds(.04f);
		xValR = .8f;
		yield return new WaitForSeconds(.04f);
		yValR = .7f;
		yield return new WaitForSeconds(.04f);
		xValR = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValR = 1.2f;
		yield return new WaitForSeconds(.04f);
		xValR = .8f;
		yield return new WaitForSeconds(.04f);
		yValR = .9f;
		yield return new WaitForSeconds(.04f);
		xValR = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValR = 1.05f;
		yield return new WaitForSeconds(.04f);
		xValR = 1;
		yValR = 1;
		// In a loss the flag is set as soon as retry settles, which is before next has finished
		// its own bounce.
		if(!isWin){
			cScript.winLoseButtonContinue = true;
		}
	}

	IEnumerator ChangeNextScale(){
		xValN = 1.2f;
		yield return new WaitForSeconds(.04f);
		yValN = 1.3f;
		yield return new WaitForSeconds(.04f);
		xValN = .8f;
		yield return new WaitForSeconds(.04f);
		yValN = .7f;
		yield return new WaitForSeconds(.04f);
		xValN = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValN = 1.2f;
		yield return new WaitForSeconds(.04f);
		xValN = .8f;
		yield return new WaitForSeconds(.04f);
		yValN = .9f;
		yield return new WaitForSeconds(.04f);
		xValN = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValN = 1.05f;
		yield return new WaitForSeconds(.04f);
		xValN = 1;
		yValN = 1;
		// In a win this sets the flag when next settles, and fb and tw set it again later; the
		// repeats leave it true.
		cScript.winLoseButtonContinue = true;
	}
	public IEnumerator ChangeFBScale(){
		xValF = 1.2f;
		yield return new WaitForSeconds(.04f);
		yValF = 1.3f;
		yield return new WaitForSeconds(.04f);
		xValF = .8f;
		yield return new WaitForSeconds(.04f);
		yValF = .7f;
		yield return new WaitForSeconds(.04f);
		xValF = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValF = 1.2f;
		yield return new WaitForSeconds(.04f);
		xValF = .8f;
		yield return new WaitForSeconds(.04f);
		yValF = .9f;
		yield return new WaitForSeconds(.04f);
		xValF = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValF = 1.05f;
		yield return new WaitForSeconds(.04f);
		xValF = 1;
		yValF = 1;
		cScript.winLoseButtonContinue = true;
	}
	public IEnumerator ChangeTwScale(){
		xValT = 1.2f;
		yield return new WaitForSeconds(.04f);
		yValT = 1.3f;
		yield return new WaitForSeconds(.04f);
		xValT = .8f;
		yield return new WaitForSeconds(.04f);
		yValT = .7f;
		yield return new WaitForSeconds(.04f);
		xValT = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValT = 1.2f;
		yield return new WaitForSeconds(.04f);
		xValT = .8f;
		yield return new WaitForSeconds(.04f);
		yValT = .9f;
		yield return new WaitForSeconds(.04f);
		xValT = 1.1f;
		yield return new WaitForSeconds(.04f);
		yValT = 1.05f;
		yield return new WaitForSeconds(.04f);
		xValT = 1;
		yValT = 1;
		cScript.winLoseButtonContinue = true;
	}
}
