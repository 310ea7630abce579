/*
 * Applies _color to the material of this object's TextMesh renderer once, at Start.
 */
using UnityEngine;

public class TextColor : MonoBehaviour {
	
	public Color _color = new Color(0, 0, 0, 1);

	void Start () {
		GetComponent<TextMesh>().renderer.material.color = _color;
	}
	
}
