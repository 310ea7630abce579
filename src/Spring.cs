using UnityEngine;
using System.Collections;

public class Spring : MonoBehaviour {
	
	public float speed = 10.0f; //spring speed
	public GameObject point; //spring point
	public tk2dAnimatedSprite burst; //particle
	public tk2dAnimatedSprite anim; //spring open/close anim
	public AudioClip sound; //sound

	//my stuff
	private bool springing; //spring doing stuff
	private Transform t; //this
	private AudioSource aud;

	void Start () {
		t = transform;
		aud = audio;
		aud.clip = sound;
		StartCoroutine(Burst()); //start particle toggle
	}

	void OnTriggerEnter(Collider collision) {
		if (!springing && collision.gameObject.tag == "b") { //check for only the ball
			springing = true;
			StartCoroutine(DoSpring(collision.rigidbody));
		}
	}

	IEnumerator Burst() {
		yield return new WaitForSeconds(Random.Range(0.5f, 2.5f)); //timing based, not frame based
		while (true) {
			burst.Play();
			while(burst.Playing) { //wait for end of anim (not loopin)
				yield return null;
			}
			yield return new WaitForSeconds(1.0f);
			
		}
	}

	IEnumerator DoSpring(Rigidbody r) { //spring does its stuff
		r.transform.position = new Vector3(point.transform.position.x, point.transform.position.y, r.transform.position.z); //bounce the ball
		anim.Play("V1"); //bounce spring
		aud.Play();
		r.velocity = t.TransformDirection(new Vector3(0, speed, 0)); //actually do the spring bounce
		r.GetComponentsInChildren<Rigidbody>()[1].velocity = r.velocity; //need to set up child to update as well as ball does not rotate, so kept flat childed
		yield return new WaitForSeconds(0.2f); //wait for anim to end
		springing = false;
	}
}
