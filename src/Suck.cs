/*
 * Plays this object's particle system while a collider tagged "b" is inside its trigger and stops
 * it when that collider leaves.
 */
using UnityEngine;

public class Suck : MonoBehaviour {
	
	private ParticleSystem suck;
	
	void Start(){

		suck = particleSystem;
		suck.Clear();
	
	}

	void OnTriggerEnter(Collider o){
		if(o.tag == "b"){
			suck.Play();
		}
	}
	void OnTriggerExit(Collider o){
		if(o.tag == "b"){
			suck.Stop();
		}
	}

}
