/*
 * Replays this object's tk2d animated sprite forever, waiting a random 1 to 2.5 seconds between
 * plays.
 */
using UnityEngine;
using System.Collections;

public class TimerAnimationPlay : MonoBehaviour {

	private tk2dAnimatedSprite anim;
	
	void Start () {
		anim = GetComponent<tk2dAnimatedSprite>();
		StartCoroutine(Blink());
	}
	
	IEnumerator Blink(){
		while(true){
			anim.Play();
			yield return new WaitForSeconds(Random.Range(1f,2.5f));
		}
	}
}
