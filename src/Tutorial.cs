/*
 * Shows one tutorial page at a time and turns its cage by 45 degrees for each tap on empty space,
 * easing toward that angle. Tapping the left half of the screen adds the angle, and the right half
 * subtracts it. NextPage waits a second and moves on n pages; past the last page it saves the Tut
 * preference and loads LevSelect.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {

	public GameObject[] pages;
	public Transform[] cages; //one for each page
	public bool p1 = true; //taps turn the cage while true, Portal clears it

	private int page;
	private float cageAngle;
	private Camera cam;

	void Start () {
		cam = camera;
		cageAngle = cages[page].eulerAngles.z;
		for (int i = 0; i < pages.Length; i++)
			pages[i].SetActive (i == page);
	}

	void Update () {
		if (p1 && Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			// A tap that lands on any collider within 20 units does not turn the cage.
			if (!Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit, 20)) {
				if (Input.mousePosition.x < Screen.width / 2)
					cageAngle += 45;
				else
					cageAngle -= 45;
			}
		}
		Transform cage = cages[page];
		// LerpAngle takes the short way round, so a target past 360 doesn't spin the cage back the
		// long way.
		cage.eulerAngles = new Vector3 (0, 0, Mathf.LerpAngle (cage.eulerAngles.z, cageAngle, 3 * Time.deltaTime));
	}

	public IEnumerator NextPage (int n) {
		yield return new WaitForSeconds (1);
		pages[page].SetActive (false);
		page += n;
		if (page >= pages.Length) {
			PlayerPrefs.SetInt ("Tut", 1);
			PlayerPrefs.Save ();
			Application.LoadLevel ("LevSelect");
			yield break;
		}
		// The new page's target is its current angle, so the cage doesn't jump.
		cageAngle = cages[page].eulerAngles.z;
		pages[page].SetActive (true);
		p1 = true;
	}
}
