using UnityEngine;
using System.Collections;

public class Monster : MonoBehaviour {

	public void StartSeq () { //called by Lurch on entering "e2"
		StartCoroutine (Eat ());
	}

	IEnumerator Eat () {
		tk2dAnimatedSprite anim = GetComponent<tk2dAnimatedSprite> ();
		anim.Play ();
		audio.Play ();
		while (anim.Playing)
			yield return null;
		Control control = Camera.main.GetComponent<Control> ();
		if (control) //levels only, the tutorial has no Control
			control.StartCoroutine (control.CageUp ());
	}
}
