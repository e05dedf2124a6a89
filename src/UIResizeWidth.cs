/*
 * In Awake, sets the local x scale to Screen.width * relativeScale * Base_ScreenHeight /
 * Screen.height; at 1280x720 and scale 1 that is 1280 * 640 / 720 ≈ 1137.8.
 */
using UnityEngine;

[System.Serializable]
public class UIResizeWidth : MonoBehaviour {
	public Transform mtransform;
	
	public float		Base_ScreenHeight 	= 640;
	public float		Base_ScreenWidth 	= 1138;
	public float		relativeScale		= 1.0f;
			
	public virtual void Awake () {
		if(!mtransform) mtransform = gameObject.transform;
		float temp_scaleX = Screen.width*relativeScale * Base_ScreenHeight / Screen.height;
		mtransform.localScale = new Vector3(temp_scaleX,mtransform.localScale.y,mtransform.localScale.z);
	}
}
