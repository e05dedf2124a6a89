/*
 * On click, moves the uiFocus sprite horizontally to this button's world x, keeping its y and z.
 */
using UnityEngine;

[System.Serializable]
public class UIButtonFocus : MonoBehaviour {
	public UISprite uiFocus;
	
	public virtual void OnClick () {
		float posX = gameObject.transform.position.x;
		Vector3 temp_pos = uiFocus.gameObject.transform.position;
		temp_pos.x = posX;
		uiFocus.gameObject.transform.position = temp_pos;
	}
}
