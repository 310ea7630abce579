/*
 * Controls the player creature's body. Start caches its components, builds the clip and prefab
 * arrays and starts the idle Blink loop, and outside the tutorial Appear fades the creature in
 * after a pooled smoke puff. Collisions drive the rest: "c" contacts spin and grow the spikes
 * through ShowSpikes and SlowRotate, "bl" contacts run DestroySelf, and "cM", "mE" and "sP"
 * contacts freeze the body and show a surprised face. The mood coroutines share the blinking flag
 * with Blink and check each other's flags, so a new mood face cannot start while another plays.
 */
using UnityEngine;
using System.Collections;

public class Lurch : MonoBehaviour {
	
	public Transform spikes;
	public Transform smokePuff;
	public Rigidbody eyes;
	public ParticleSystem woodSpray;
	public GameObject woodParts;
	public GameObject s1, s2, s3, s4, s5, s6, s7, s8, s9, s10, s11, s12, s13, s14, s15, s16, s17, s18, s19, s20, s21, s22, s23, s24, s25, s26, s27, s28;
	public GameObject lS1, lS2;
	public AudioClip col1, col2, col3, col4, col5, col6, col7, col8;
	public AudioClip spl1, spl2, spl3, spl4, spl5, spl6;
	public AudioClip whir, sawcut;
	public AudioClip squeal1, squeal2, squeal3, squeal4;
	public AudioSource childAud, whirAud;
	public float lParts = 2.5f, rParts = 2.5f, tParts = 2.5f, bParts = 2.5f;
	/// <summary>
	/// When this is 2, DestroySelf advances the tutorial page once the shrink has finished.
	/// </summary>
	public int tutMode = 1;
	public bool isTutorial;
	public Tutorial tutorialScript;
	public CapsuleCollider col;
	
	private AudioClip rSpl;
	private AudioClip[] spl, squeals, cols;
	private AudioSource aud;
	/// <summary>
	/// alive stops OnCollisionEnter from reacting after the first "bl" hit; touchingWood is set by
	/// "c" contacts and read by ShowSpikes to decide when to retract.
	/// </summary>
	private bool speedUp, blinking = true, touchingWood, alive = true, pissed, surprised, areyousure;
	/// <summary>
	/// These are the collider radii the spikes grow between; Start swaps in smaller values for the
	/// tutorial.
	/// </summary>
	private float colNormSize = 0.15f, colUpSize = 0.18f;
	/// <summary>
	/// canPlayCollision stays false for the first 0.5 s after Start (see CanPlayAudio), so earlier
	/// contacts make no bump sound. firstTouch limits the kinematic freeze to the first "cM", "mE"
	/// or "sP" contact.
	/// </summary>
	private bool canPlayCollision, firstTouch;
	/// <summary>
	/// Degrees per second that Update turns the spikes by. A "c" contact sets it to 1000 and
	/// SlowRotate lowers it.
	/// </summary>
	private int rotateSpeed;
	private Transform t, eyeT;
	private Rigidbody r, eyeR;
	private GameObject[] s;
	private GameObject[] lS;
	
	private tk2dAnimatedSprite eyeA;
	private tk2dSprite lurkA, spikeSprite;
	
	private Control cScript;
	private Monster monster;
	
	// Use this for initialization
	void Start () {
		t = transform;
		aud = audio;
		eyeT = eyes.transform;
		eyeA = eyeT.GetComponent<tk2dAnimatedSprite>();
		spikeSprite = spikes.GetComponent<tk2dSprite>();
		lurkA = GetComponent<tk2dSprite>();
		r = rigidbody;
		if (!isTutorial) {
			cScript = Camera.main.GetComponent<Control>();
			// Outside the tutorial the body, spikes and eyes start fully transparent, and Appear
			// fades them in.
			lurkA.color = new Color (lurkA.color.r, lurkA.color.g, lurkA.color.b, 0);
			spikeSprite.color = new Color (spikeSprite.color.r, spikeSprite.color.g, spikeSprite.color.b, 0);
			eyeA.color = new Color (eyeA.color.r, eyeA.color.g, eyeA.color.b, 0);
		}
		else if (isTutorial) {
			colNormSize = 0.13f;
			colUpSize = 0.155f;
		}
		monster = GameObject.FindGameObjectWithTag ("g").GetComponent<Monster> ();
		woodSpray.Stop ();
		woodSpray.Clear ();
		if (!col) {
			col = GetComponent<CapsuleCollider>();
		}
		col.radius = colNormSize;
		spikes.localScale = new Vector3 (1, 1, 1);
		spikes.GetComponent<tk2dSprite> ().scale = new Vector3 (0.6f, 0.6f, 1);
		eyes.centerOfMass = new Vector3 (0, -0.2f, 0);
		squeals = new AudioClip[] {squeal1, squeal2, squeal3, squeal4};
		s = new GameObject[] {s1, s2, s3, s4, s5, s6, s7, s8, s9, 
							  s10, s11, s12, s13, s14, s15, s16, s17, 
							  s18, s19, s20, s21, s22, s23, s24, s25, 
							  s26, s27, s28};
		spl = new AudioClip[] {spl1, spl2, spl3, spl4, spl5, spl6};
		cols = new AudioClip[] {col1, col2, col3, col4, col5, col6, col7, col8 };
		lS = new GameObject[] {lS1, lS2};
		StartCoroutine(Blink());
		eyeR = eyeT.rigidbody;
		StartCoroutine(CanPlayAudio());
	}
	
	/// <summary>
	/// Waits 0.2 s, then spawns the smoke puff slightly in front of the body (z -0.1) under the
	/// cage. It then raises all three alphas by 0.1 per frame, so it takes about ten frames from 0
	/// to reach 1 before Control.lurchStarted is set. It relies on cScript, which Start sets only
	/// outside the tutorial.
	/// </summary>
	public IEnumerator Appear() {
		yield return new WaitForSeconds(0.2f);
		var newSmokePuff = PoolManager.Pools["GameStuff"].Spawn(smokePuff, t.position + new Vector3(0, 0, -0.1f), Quaternion.identity);
		newSmokePuff.parent = cScript.cage.transform;
		var smokes = newSmokePuff.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem s in smokes) {
			s.Play();
		}
		yield return new WaitForSeconds(0.2f);
		while (lurkA.color.a < 1) {
			lurkA.color = new Color (lurkA.color.r, lurkA.color.g, lurkA.color.b, lurkA.color.a + 0.1f);
			spikeSprite.color = new Color (spikeSprite.color.r, spikeSprite.color.g, spikeSprite.color.b, spikeSprite.color.a + 0.1f);
			eyeA.color = new Color (eyeA.color.r, eyeA.color.g, eyeA.color.b, eyeA.color.a + 0.1f);
			yield return null;
		}
		cScript.lurchStarted = true;
	}

	/// <summary>
	/// Plays a blink, then waits a random 0.5 to 3 s in 0.1 s steps. If a mood coroutine clears
	/// blinking, the loop ends within 0.1 s instead of sitting out the whole wait.
	/// </summary>
	IEnumerator Blink() {
		while(blinking) {
			eyeA.Play("Blinks");
			float waitTime = Random.Range(0.5f, 3f);
			float n = 0;
			while (n < waitTime) {
				if (!blinking) {
					break;
				}
				yield return new WaitForSeconds(0.1f);
				n += 0.1f;
			}
		}
	}

	/// <summary>
	/// Mood face pattern, shared with Surprise and AreYouSure: give up if any mood is active, stop
	/// Blink by clearing blinking, show the face for 0.66 s, then restart Blink.
	/// </summary>
	IEnumerator Pissed() {
		if (pissed || surprised || areyousure) yield break;
			pissed = true;
			blinking = false;
			eyeA.Play("PissedOff");
		yield return new WaitForSeconds(0.66f);
		blinking = true;
		eyeA.Stop();
		StartCoroutine (Blink());
		pissed = false;
	}
	
	/// <summary>
	/// Started by "cM", "mE" and "sP" contacts.
	/// </summary>
	IEnumerator Surprise() {
		if (pissed || surprised || areyousure) yield break;
			surprised = true;
			blinking = false;
			eyeA.Play("Surprise");
		yield return new WaitForSeconds(0.66f);
		blinking = true;
		eyeA.Stop();
		StartCoroutine(Blink());
		surprised = false;
	}
	
	/// <summary>
	/// Started by entering a "bS" trigger.
	/// </summary>
	IEnumerator AreYouSure() {
		if (pissed || surprised || areyousure) yield break;
			areyousure = true;
			blinking = false;
			eyeA.Play("AreYouSure");
		yield return new WaitForSeconds(0.66f);
		blinking = true;
		eyeA.Stop();
		StartCoroutine (Blink());
		areyousure = false;
	}

	IEnumerator SpeedUp() {
		while (speedUp) {
			rotateSpeed += 50;
			yield return null;
		}
	}

	/// <summary>
	/// Lowers the spin by 80 per frame until it stops at 0; from the 1000 set on contact
	/// this takes 13 frames.
	/// </summary>
	IEnumerator SlowRotate() {
		speedUp = false;
		while (rotateSpeed > 0) {
			rotateSpeed = rotateSpeed > 80 ? rotateSpeed - 80 : 0;
			yield return null;
		}
	}

	/// <summary>
	/// While touchingWood holds, this grows the spikes toward 1.35 scale and the collider toward
	/// colUpSize, and spins the eye body. After contact ends it waits 1 s, then eases the scale
	/// back to 1 at 1 unit/s and the radius to colNormSize.
	/// </summary>
	IEnumerator ShowSpikes() {
		while (touchingWood) {
			spikes.localScale = Vector3.MoveTowards(spikes.localScale, new Vector3(1.35f, 1.35f, 1), 2f * Time.deltaTime);
			col.radius = Mathf.MoveTowards(col.radius, colUpSize, 5 * Time.deltaTime);
			eyeR.AddTorque(new Vector3 (0, 0, -5) * 100f * Time.deltaTime);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		// A new "c" contact during the wait has started its own ShowSpikes, so this one leaves the
		// retract to that one.
		if(touchingWood) yield break;
			StartCoroutine(SlowRotate ());
		while (spikes.localScale != new Vector3 (1, 1, 1)) {
			spikes.localScale = Vector3.MoveTowards(spikes.localScale, new Vector3(1, 1, 1), 1 * Time.deltaTime);
			col.radius = Mathf.MoveTowards(col.radius, colNormSize, 0.2f * Time.deltaTime);
			yield return null;
		}
	}

	/// <summary>
	/// Detaching the spray means it no longer moves with or is despawned with the body.
	/// </summary>
	public void Unparent() {
		woodSpray.transform.parent = null;
		woodSpray.enableEmission = false;
	}

	/// <summary>
	/// If the contacted piece is active, its parent is swapped for a pooled woodParts prefab at the
	/// same position and rotation. Either way, clearing touchingWood lets ShowSpikes retract.
	/// </summary>
	public void DestroyWood(Transform c) {
		if (c.gameObject.activeInHierarchy) {
			PoolManager.Pools["LevelPool"].Spawn(woodParts.transform, c.parent.position, Quaternion.Euler(c.parent.eulerAngles));
			PoolManager.Pools["LevelPool"].Despawn(c.parent);
			woodSpray.enableEmission = false;
			touchingWood = false;
		}
		else {
			woodSpray.enableEmission = false;
			touchingWood = false; 
		}
	}

	/// <summary>
	/// When isNull is false, death came from the "bl" object c: this marks Control.lurchDead, plays
	/// the saw cut on c's audio and scatters three random small splats within 0.5 units. In every
	/// case a large splat is spawned at z -9, a random splat clip plays, and the body shrinks at 20
	/// units/s before it returns to LevelPool.
	/// </summary>
	public IEnumerator DestroySelf(GameObject c, bool isNull) {
		if (!isNull && !isTutorial) {
			cScript.lurchDead = true;
		}
		var rSplat = lS[Random.Range(0, lS.Length)];
		var newS = PoolManager.Pools["GameStuff"].Spawn(rSplat.transform, t.position + new Vector3(0, 0, -9), Quaternion.identity);
		newS.GetComponent<tk2dAnimatedSprite>().Play();
		newS.GetComponentsInChildren<tk2dAnimatedSprite>()[1].Play();
		newS.GetComponent<tk2dSprite>().scale = new Vector3(2.2f, 2.2f, 1);
		woodSpray.transform.parent = null;
		woodSpray.enableEmission = false;
		if (isTutorial) {
			// OnSpawned is called by hand because the component is added after the pool spawn has
			// already happened.
			FadeSplats newFade = newS.gameObject.AddComponent<FadeSplats>();
			newFade.tutorial = true;
			newFade.OnSpawned();
		}
		if (!isNull) {
			c.audio.clip = sawcut;
			c.audio.Play ();
			yield return new WaitForSeconds(0.05f);
			GameObject rS = s[Random.Range(0, s.Length)];
			Transform _newSmallS = PoolManager.Pools["GameStuff"].Spawn(rS.transform, t.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), -9), Quaternion.identity);
			if (!isTutorial) {
				// Outside the tutorial the small splats are told not to fade.
				_newSmallS.GetComponent<FadeSplats>().dontFade = true;
			}
			yield return new WaitForSeconds(0.01f);
			rS = s[Random.Range(0, s.Length)];
			_newSmallS = PoolManager.Pools["GameStuff"].Spawn(rS.transform, t.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), -9), Quaternion.identity);
			if (!isTutorial) {
				_newSmallS.GetComponent<FadeSplats>().dontFade = true;
			}
			yield return new WaitForSeconds(0.01f);
			rS = s[Random.Range(0, s.Length)];
			_newSmallS = PoolManager.Pools["GameStuff"].Spawn(rS.transform, t.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), -9), Quaternion.identity);
			if (!isTutorial) {
				_newSmallS.GetComponent<FadeSplats>().dontFade = true;
			}
		}
		rSpl = spl[Random.Range(0, spl.Length)];
		aud.clip = rSpl;
		aud.Play();
		while (t.localScale.x > 0) {
			t.localScale = Vector3.MoveTowards(t.localScale, new Vector3(0, 0, 0), 20.0f * Time.deltaTime);
			yield return null;
		}
		if (!isNull && !isTutorial) {
			// Starting SawKill on Control keeps it running after this object is despawned.
			cScript.StartCoroutine(cScript.SawKill());
		}
		if (tutMode == 2) {
			tutorialScript.StartCoroutine(tutorialScript.NextPage(1));
		}
		if (gameObject.activeInHierarchy) {
			PoolManager.Pools["LevelPool"].Despawn(t);
		}
	}

	/// <summary>
	/// Spawns one random small splat at the point's x and y, at the same z of -9 as the death
	/// splats.
	/// </summary>
	public void HitMeat(Vector3 n) {
		var a = s[Random.Range(0, s.Length)];
		PoolManager.Pools["GameStuff"].Spawn(a.transform, new Vector3(n.x, n.y, -9), Quaternion.identity);
	}

	void PlayCollision() {
		if (!canPlayCollision) return;
			AudioClip c = cols[Random.Range(0, cols.Length)];
			childAud.clip = c;
			childAud.Play();
	}

	IEnumerator CanPlayAudio() {
		yield return new WaitForSeconds(0.5f);
		canPlayCollision = true;
	}
	
		
	// Update is called once per frame
	void Update () {
		spikes.Rotate (new Vector3(0, 0, 1) * rotateSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Keeps the body from sleeping, so it goes on responding to forces and contacts.
	/// </summary>
	void FixedUpdate() {
		if (r.IsSleeping()) {
			r.WakeUp();
		}
	}

	/// <summary>
	/// This runs as a coroutine so it can wait before freezing the body.
	/// </summary>
	IEnumerator OnCollisionEnter (Collision c) {
		if (alive) {
			string cTag = c.gameObject.tag;
			// "mE" contacts skip the bump sound because they play a splat clip further down.
			if (cTag != "mE") {
				PlayCollision();
			}
			if(cTag == "c") {
				StartCoroutine (Pissed());
				woodSpray.enableEmission = true;
				woodSpray.Play();
				touchingWood = true;
				whirAud.Play();
				rotateSpeed = 1000;
				StartCoroutine(ShowSpikes());
				StartCoroutine(SpeedUp());
			}

			if (cTag == "bl") {
				alive = false;
				StartCoroutine (DestroySelf (c.gameObject, false));
			} 

			if (cTag == "cM" || cTag == "mE" || cTag == "sP") {
				// Only the first such contact outside the tutorial freezes the body, by making it
				// kinematic 0.1 s later.
				if (!firstTouch && !isTutorial) {
					firstTouch = true;
					yield return new WaitForSeconds(0.1f);
					r.isKinematic = true;
				}
				StartCoroutine (Surprise());
				if (cTag == "mE") {
					rSpl = spl[Random.Range (0, spl.Length)];
					aud.clip = rSpl;
					aud.Play ();
					// Spins the eye body for as long as the "mE" object stays active.
					while (c.gameObject.activeInHierarchy) {
						eyeR.AddTorque(new Vector3 (0, 0, -1) * 20000f * Time.deltaTime);
						yield return null;
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Keeps the spray aimed at the contact and touchingWood set for as long as the contact lasts.
	/// </summary>
	void OnCollisionStay(Collision c) { 
		if (c.gameObject.tag == "c") {
			woodSpray.transform.LookAt(c.transform.position);
			touchingWood = true;
		}
	}

	/// <summary>
	/// Clears touchingWood one frame after a "c" contact ends, which lets ShowSpikes begin its
	/// retract.
	/// </summary>
	IEnumerator OnCollisionExit(Collision c) {
		if (c.gameObject.tag == "c") {
			yield return null;
			woodSpray.enableEmission = false;
			touchingWood = false;
		}
	}


	/// <summary>
	/// Entering "e2" detaches the body, starts the Monster sequence and moves the body to z -2.45.
	/// Outside the tutorial it also lowers the cage, and 0.3 s later a random squeal plays at 0.7
	/// volume.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "e2"){
			transform.parent = null;
			monster.StartSeq();
			transform.position = new Vector3(transform.position.x, transform.position.y, -2.45f);
			if (!isTutorial) {
				cScript.StartCoroutine("CageDown");
			}
			yield return new WaitForSeconds(0.3f);
			var rSqueal = squeals[Random.Range(0, squeals.Length)];
			aud.clip = rSqueal;
			aud.volume = 0.7f;
			aud.Play();
		}
		if (other.tag == "bS") {
			StartCoroutine (AreYouSure());
		}
	}





}
