/*
 * Gives a 2D Toolkit sprite, and optionally a child sprite, a squash-and-stretch wobble.
 * ChangeScale swaps the x and y targets over about 0.35 s, while Update eases toward them slowly.
 * As a result the sprite never reaches the extreme key frames and drifts back toward 1 afterwards.
 */
using UnityEngine;
using System.Collections;

public class Wobble : MonoBehaviour {
	private tk2dSprite t;
	private float yVal = 1;
	private float xVal = 1;
	public bool wobbleChild;
	public tk2dSprite child;

	void Start () {
		t = GetComponent<tk2dSprite>();
	}

	void Update () {
		t.scale = Vector3.Lerp(t.scale,new Vector3(xVal,yVal,1),2f*Time.deltaTime);
		if(wobbleChild){
			// child must be assigned whenever wobbleChild is set.
			child.scale = Vector3.Lerp(child.scale,new Vector3(xVal,yVal,1),2f*Time.deltaTime);
		}
	}

	public IEnumerator ChangeScale(){
		yVal = 1.45f;
		yield return new WaitForSeconds(.03f);
		xVal = 1.55f;
		yield return new WaitForSeconds(.03f);
		yVal = .5f;
		yield return new WaitForSeconds(.02f);
		xVal = .6f;
		yield return new WaitForSeconds(.04f);
		yVal = 1.4f;
		yield return new WaitForSeconds(.03f);
		xVal = 1.35f;
		yield return new WaitForSeconds(.05f);
		yVal = .65f;
		yield return new WaitForSeconds(.02f);
		xVal = .75f;
		yield return new WaitForSeconds(.03f);
		yVal = 1.18f;
		yield return new WaitForSeconds(.04f);
		xVal = 1.15f;
		yield return new WaitForSeconds(.02f);
		yVal = 1f;
		yield return new WaitForSeconds(.04f);
		xVal = 1f;
	}
}
