/*
 * Runs an interstitial screen: it fades in from black while easing a colour filter toward one of
 * four presets, waits for a tap on beginCollider, then plays a sound and a squash-and-stretch on
 * beginPanel. After that it fades to black and loads nextLevel. Taps are only read after the
 * fade-in finishes, and only the first hit on beginCollider counts.
 */
using UnityEngine;
using System.Collections;

public class TransitionScreen : MonoBehaviour {
	
	public Transform beginPanel;
	public Collider beginCollider;
	public tk2dSprite loadBlocker;
	public tk2dSprite colorFilter;
	public string nextLevel;
	/// <summary>
	/// Preset for SetFilter: 0 is clear and 1 to 3 are fixed Color32 tints; any other value leaves
	/// the target at the default (0,0,0,0).
	/// </summary>
	public int targFilter = 0;
	
	/// <summary>
	/// Read by ChangeScaleButton, which only starts inside Begin.
	/// </summary>
	private float _xVal = 0f;
	private float _yVal = 0f;
	
	private bool _clicked = false;
	
	private Camera _cam;
	
	private Color targColorFilter;
	
	void Start(){
		_cam = camera;
		
		StartCoroutine(SetFilter(targFilter));
		StartCoroutine(FadeIn());
	}
	
	IEnumerator SetFilter(int n){
		switch(n){
		case 0:
			targColorFilter = new Color(0, 0, 0, 0);
			break;
		case 1:
			targColorFilter = new Color32(81, 23, 80, 66);
			break;
		case 2:
			targColorFilter = new Color32(119, 74, 0, 61);
			break;
		case 3:
			targColorFilter = new Color32(50, 65, 80, 86);
			break;
		}
		
		// The tint holds for one second before it starts easing.
		yield return new WaitForSeconds(1);
		
		// Unity's Color equality is approximate, so the loop ends once Lerp gets within a tiny
		// distance of the target.
		while(colorFilter.color != targColorFilter){
			colorFilter.color = Color.Lerp(colorFilter.color, targColorFilter, 1 * Time.deltaTime);
			yield return null;
		}
	}
	
	IEnumerator FadeIn(){
		while(loadBlocker.color.a > 0){
			loadBlocker.color = new Color(0, 0, 0, loadBlocker.color.a - .1f);
			yield return null;
		}
		// Taps are only polled once the blocker is fully clear.
		StartCoroutine(CheckClicks());
	}
	
	IEnumerator CheckClicks(){
		while(!_clicked){
			if(Input.GetMouseButtonDown(0)){
				
				Ray ray = _cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit, 20)){
					if(hit.collider){
						if(hit.collider == beginCollider){
							// Setting _clicked ends the polling loop, so later taps cannot start
							// Begin again.
							_clicked = true;
							StartCoroutine(Begin());
						}
					}
				}
			}
			yield return null;
		}
	}
	
	IEnumerator Begin()
	{
		audio.Play();
		
		StartCoroutine(ChangeScaleButton());
		
		_xVal = 1.5f;
		yield return new WaitForSeconds (.05f);
		_yVal = 1.6f;
		yield return new WaitForSeconds (.05f);
		_xVal = .6f;
		yield return new WaitForSeconds (.05f);
		_yVal = .7f;
		yield return new WaitForSeconds (.05f);
		_xVal = 1.4f;
		yield return new WaitForSeconds (.05f);
		_yVal = 1.3f;
		yield return new WaitForSeconds (.05f);
		_xVal = .7f;
		yield return new WaitForSeconds (.05f);
		_yVal = .8f;
		yield return new WaitForSeconds (.05f);
		_xVal = 1.1f;
		yield return new WaitForSeconds (.05f);
		_yVal = 1.05f;
		yield return new WaitForSeconds (.05f);
		_xVal = 1f;
		yield return new WaitForSeconds (.05f);
		_yVal = 1f;
		
		StartCoroutine(FadeOut());
		
	}
	
	IEnumerator ChangeScaleButton(){
		while(true){
			// At 4 * deltaTime the panel eases at half the store button's rate.
			beginPanel.localScale = Vector3.Lerp(beginPanel.localScale, new Vector3(_xVal, _yVal, 1), 4 * Time.deltaTime);
			yield return null;
		}
	}
	
	IEnumerator FadeOut(){
		while(loadBlocker.color.a < 1){
			loadBlocker.color = new Color(0, 0, 0, loadBlocker.color.a + .1f);
			yield return null;
		}
		
		// nextLevel is whatever scene name is set on the component.
		Application.LoadLevel(nextLevel);
	}
}
