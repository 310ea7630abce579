/*
 * Breaks a wood block after lasting contact with an object tagged "b". Each contact callback adds
 * 0.1, and once the count reaches 3, Lurch destroys the block.
 */
using UnityEngine;
using System.Collections;

public class Wood : MonoBehaviour {
	public float count;
	public Lurch lurch;
	public GameObject tpg;
	public bool isTutorial;

	void Start () {
		// In a tutorial, lurch must be assigned in the inspector.
		if(!isTutorial){
			lurch = GameObject.FindGameObjectWithTag("b").GetComponent<Lurch>();
		}
		StartCoroutine(Check());
	}

	void OnCollisionStay(Collision c){
		if(c.collider.tag == "b"){
			count += .1f;
		}
	}

	IEnumerator Check(){
		while(count < 3f){
			yield return new WaitForSeconds(.2f);
		}
		lurch.DestroyWood(transform);
	}
}
