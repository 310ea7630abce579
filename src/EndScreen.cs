/*
 * Grows a panel from nothing with a wobble, then hands over to RateAppCheck on the same object.
 * Start zeroes the scale, Update eases it toward xVal and yVal every frame, and WobbleExpand moves
 * one axis target every 0.04 s until both settle at 1.
 */
using UnityEngine;
using System.Collections;

public class EndScreen : MonoBehaviour {

	public Transform panel;

	/// <summary>
	/// Both targets start at 0, so the panel stays shrunk until WobbleExpand runs.
	/// </summary>
	private float xVal, yVal;

	void Start () {
		panel.localScale = new Vector3 (0, 0, 1);
	}

	void Update () {
		// At 30 frames a second, 12 × 1/30 = 0.4, so each frame closes 40% of the gap to the
		// target.
		panel.localScale = Vector3.Lerp (panel.localScale, new Vector3 (xVal, yVal, 1), 12 * Time.deltaTime);
	}

	public IEnumerator WobbleExpand () { //started by LurkEndScreen
		xVal = 1.2f;
		yield return new WaitForSeconds (.04f);
		yVal = 1.3f;
		yield return new WaitForSeconds (.04f);
		xVal = .8f;
		yield return new WaitForSeconds (.04f);
		yVal = .7f;
		yield return new WaitForSeconds (.04f);
		xVal = 1.1f;
		yield return new WaitForSeconds (.04f);
		yVal = 1.2f;
		yield return new WaitForSeconds (.04f);
		xVal = .9f;
		yield return new WaitForSeconds (.04f);
		yVal = .9f;
		yield return new WaitForSeconds (.04f);
		xVal = 1;
		yield return new WaitForSeconds (.04f);
		yVal = 1;
		yield return new WaitForSeconds (.06f);
		GetComponent<RateAppCheck> ().EndScreen ();
	}
}
