// Stand-in for the iTween plug-in: tweens are components on the object they move; Stop removes
// them. The game starts none, so there is nothing to animate.
using UnityEngine;

public class iTween : MonoBehaviour {
	public static void Stop (GameObject target) {
		foreach (Component c in target.components)
			if (c is iTween)
				Destroy(c);
	}
}
