using UnityEngine;

public class AudioPaused : MonoBehaviour {

	public bool paused; //set by Control.Pause on each source that was playing, cleared on unpause
}
