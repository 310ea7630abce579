using UnityEngine;

public class SetPosition : MonoBehaviour {

	void Start () { //allow people to move the objects around in editor, while setting their z's programatically as a workaround for layering issues without using unconventional shader logic
		Transform t = transform; //element may be below tree
		t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, 0.8f);
	}
}
