// Stand-in for 2D Toolkit's sprites (tk2dSprite, tk2dAnimatedSprite): colour, scale and clip
// playback as the game's scripts use them; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}

/// <summary>A played clip lasts clipLength seconds of game time; Playing is true until then.</summary>
public class tk2dAnimatedSprite : tk2dSprite {
	public float clipLength = 0.5f;
	public string clip;
	bool playing;
	float startedAt;

	public bool Playing { get { return playing && Time.time < startedAt + clipLength; } }

	public void Play () {
		Play(clip);
	}

	public void Play (string name) {
		clip = name;
		playing = true;
		startedAt = Time.time;
	}

	public void Stop () {
		playing = false;
	}
}
