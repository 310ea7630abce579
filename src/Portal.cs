using UnityEngine;
using System.Collections;

public class Portal : MonoBehaviour {

	private float speed1; //current speed
	private float speed2;
	private float speed3;
	public Transform swirl; //swirl graphics
	public Transform swirl2;
	public Transform swirl3;
	public Transform smokePuff; //smoke
	public Rigidbody glob; //ball
	public AudioClip portSound; //sound
	public ParticleSystem part; //particles
	public ParticleSystem childPart; 
	private AudioSource aud; //sound
	private Transform t; //this
	private Control cScript; //control script
	private bool hasGlob; //has ball
	private Rigidbody chGlob; //ball's child mesh, can't rotate it's parent
	private Transform globT; //ball transform
	public bool isTutorial;
	public bool isMainMenu;
	public Tutorial tutorialScript;
	public bool tutStopTime;

	//my stuff
	private tk2dSprite s1;
	private tk2dSprite s2;
	private tk2dSprite s3;
	private float startScale1;
	private float startScale2;
	private float startScale3;
	private float maxSpeed = 250.0f; //alwyas the same
	private float s1Max;
	private float s1Min;

	private float s2Max;
	private float s2Min;

	private float s3Max;
	private float s3Min;
	private float s1Target;
	private float s2Target;
	private float s3Target;

	void Start () {

		s1 = swirl.GetComponent<tk2dSprite>(); //my stuff
		s2 = swirl2.GetComponent<tk2dSprite>();
		s3 = swirl3.GetComponent<tk2dSprite>();

		startScale1 = s1.scale.x; //our sprites'Starting scales
		startScale2 = s2.scale.x;
		startScale3 = s3.scale.x;

		s1Max = startScale1 / 100.0f * 120.0f; //define the max and min scale they will change
		s2Max = startScale2 / 100.0f * 120.0f;
		s3Max = startScale3 / 100.0f * 120.0f;

		s1Min = startScale1 / 100.0f * 60.0f;
		s2Min = startScale2 / 100.0f * 60.0f;
		s3Min = startScale3 / 100.0f * 60.0f;

		speed1 = maxSpeed / 1.1f; //define the speed they will move at
		speed2 = maxSpeed / 2.0f;
		speed3 = maxSpeed / 1.7f;


		if (!isMainMenu) {
			t = transform;
			aud = audio;
			aud.clip = portSound;
			part.Stop(); //stop particles but keep them intact
			part.Clear();
			childPart.Stop();
			childPart.Clear();
			part.transform.parent = t.parent;
			if (!isTutorial) {
				cScript = Camera.main.GetComponent<Control>();
				glob = cScript.ball;
			}
			chGlob = glob.GetComponentsInChildren<Rigidbody>()[1];
			globT = glob.transform;
		}

		StartCoroutine(S1Breathe()); //start my toggle scale functions for the sprites
		StartCoroutine(S2Breathe());
		StartCoroutine(S3Breathe());		
	}

	void Update () {

		swirl.Rotate(new Vector3(0, 0, -1) * speed1 * Time.deltaTime); //this is what the portal uses for it's main rotation
		swirl2.Rotate(new Vector3(0, 0, -1) * speed2 * Time.deltaTime);
		swirl3.Rotate(new Vector3(0, 0, -1) * speed3 * Time.deltaTime);

		s1.scale = Vector3.Lerp(s1.scale, new Vector3(s1Target, s1Target, 1), 0.5f * Time.deltaTime); //my stuff to lerp the sales
		s2.scale = Vector3.Lerp(s2.scale, new Vector3(s2Target, s2Target, 1), 0.2f * Time.deltaTime);
		s3.scale = Vector3.Lerp(s3.scale, new Vector3(s3Target, s3Target, 1), 0.8f * Time.deltaTime);
	}

	IEnumerator S1Breathe() {
		while (!hasGlob) { //if no ball in portal, otherwise stop toggling
			s1Target = s1Max; //set the target scale based on some waits, not time based
			yield return new WaitForSeconds(Random.Range(1.0f, 4.0f));
			s1Target = s1Min;
			yield return new WaitForSeconds(Random.Range(1.0f, 4.0f));
			yield return null; //do loop contitional check
		}
	}

	IEnumerator S2Breathe() {
		while (!hasGlob) {
			s2Target = s2Max;
			yield return new WaitForSeconds(Random.Range(1.0f, 4.0f));
			s2Target = s2Min;
			yield return new WaitForSeconds(Random.Range(1.0f, 4.0f));
			yield return null;
		}
	}

	IEnumerator S3Breathe() {
		while (!hasGlob) {
			s3Target = s3Max;
			yield return new WaitForSeconds(Random.Range(1.0f, 4.0f));
			s3Target = s3Min;
			yield return new WaitForSeconds(Random.Range(1.0f, 4.0f));
			yield return null;
		}
	}

	void OnTriggerEnter(Collider o) {
		if (!hasGlob && o.tag == "b") { //check for only the ball
			if (!isTutorial && cScript.lurchDead) //if not tutorial and lurch is dead, stop
				return;
			hasGlob = true;
			StartCoroutine(SuckIn());
		}
	}

	IEnumerator SuckIn() {
		if (!isTutorial)
			cScript.won = true;
		if (tutStopTime)
			tutorialScript.p1 = false;
		StartCoroutine(Rot()); //start the portal spinning faster
		glob.isKinematic = true; //ball cant't move 
		chGlob.isKinematic = true; //ball can't move
		aud.Play();
		bool played = false;
		while (globT.localScale.x > 0) { //shrink the ball
			if (!played) { //only once, at the time of glob entering portal
				if (globT.localScale.x < 0.5f) {
					played = true;
					part.Play();
					childPart.Play();
				}
			}
			globT.localScale = Vector3.MoveTowards(globT.localScale, new Vector3(0, 0, 0), 3.0f * Time.deltaTime);
			globT.position = Vector3.Lerp(globT.position, new Vector3(t.position.x, t.position.y, globT.position.z), 5.0f * Time.deltaTime); //pull it at the same time
			yield return null;
		}
		PoolManager.Pools["LevelPool"].Despawn(globT); //remove ball and destroy it
		if (!isTutorial)
			cScript.StartCoroutine(cScript.Win());
		else if (isTutorial)
			tutorialScript.StartCoroutine(tutorialScript.NextPage(1));
		yield return new WaitForSeconds(0.1f);
		childPart.Stop(); //stop particles but keep them intact
		part.Stop();
		Transform newSmokePuff = PoolManager.Pools["GameStuff"].Spawn(smokePuff, t.position + new Vector3(0, 0, -0.1f), Quaternion.identity); //and smoke puff spawns
		if (!isTutorial)
			newSmokePuff.parent = cScript.cage.transform;
		ParticleSystem[] smokes = newSmokePuff.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem s in smokes) {
			s.Play();
		}
	}

	IEnumerator Rot() {
		float speed = 0;
		while (true) { //quickly reve up the speed
			speed1 = Mathf.Lerp(speed1, maxSpeed, 5.0f * Time.deltaTime);
			speed2 = Mathf.Lerp(speed2, maxSpeed, 5.0f * Time.deltaTime);
			speed3 = Mathf.Lerp(speed3, maxSpeed, 5.0f * Time.deltaTime);
			speed = Mathf.Lerp(speed, 8.0f, 2.0f * Time.deltaTime);
			t.Rotate(new Vector3(0, 0, 1) * speed * Time.deltaTime); //final rotation of whole object
			t.localScale = Vector3.Lerp(t.localScale, new Vector3(0, 0, 1), 2.0f * Time.deltaTime);
			yield return null;
		}
	}
}
