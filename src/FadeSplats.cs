/*
 * Fades a pooled small splat after a spawn and returns it to the "GameStuff" pool. OnSpawned
 * restores full alpha and waits 0.5 s, unless dontFade is set by then, and then lowers alpha by
 * 0.1 each frame before despawning it.
 */
using UnityEngine;
using System.Collections;

public class FadeSplats : MonoBehaviour {

	public bool tutorial; //added by hand at each tutorial death, so it removes itself after fading
	public bool dontFade;

	public void OnSpawned () {
		dontFade = false;
		StartCoroutine (Fade ());
	}

	IEnumerator Fade () {
		tk2dSprite sprite = GetComponent<tk2dSprite> ();
		sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, 1);
		yield return new WaitForSeconds (0.5f);
		if (dontFade)
			yield break;
		while (sprite.color.a > 0) {
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a - 0.1f);
			yield return null;
		}
		// Destroy removes only this component, at the end of the frame, so the despawn below still
		// runs.
		if (tutorial)
			Destroy (this);
		PoolManager.Pools["GameStuff"].Despawn (transform);
	}
}
