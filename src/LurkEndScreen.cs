/*
 * Plays the end-screen reunion once: the first collision with _lurkBitch plays this object's sound
 * and starts the heart particles, and 1.5 s later starts the EndScreen's WobbleExpand. Update
 * restores the hearts' rotation every frame to the angles captured in Start, so they keep that
 * orientation whatever this object does.
 */
using UnityEngine;
using System.Collections;

public class LurkEndScreen : MonoBehaviour {

	public Transform _lurkBitch;
    public ParticleSystem _hearts;
    public EndScreen _endScreen;

    private bool done;
    private Transform _heartT;
    private Vector3 _rot;

	// Use this for initialization
	void Start () {
	       _heartT = _hearts.transform;
           _rot = _heartT.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
	    _heartT.eulerAngles = _rot;
	}

    IEnumerator OnCollisionEnter(Collision _col) {
        if (!done && _col.transform == _lurkBitch) {
            done = true;
            audio.Play();
            _hearts.enableEmission = true;
            _hearts.Play();
            yield return new WaitForSeconds(1.5f);
            _endScreen.StartCoroutine(_endScreen.WobbleExpand());
        }
    }
}
