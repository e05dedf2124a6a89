/*
 * In Awake, places this transform's local x at Screen.width times relativeScale, leaving y and z
 * unchanged; a 1280-pixel-wide screen at 0.5 gives 640.
 */
using UnityEngine;

[System.Serializable]
public class UIResetPositionWidth : MonoBehaviour {
	public Transform mtransform;
	
	public float		Base_ScreenHeight 	= 640;
	public float		Base_ScreenWidth 	= 1138;
	public float 		relativeScale 		= 1.0f;
			
	public virtual void Awake () {
		if(!mtransform) mtransform = gameObject.transform;
		Debug.Log("mtransform.localScale.x="+mtransform.localScale.x);
		
		float temp_posX = Screen.width*relativeScale;
		mtransform.localPosition = new Vector3(temp_posX,mtransform.localPosition.y,mtransform.localPosition.z);
	}
}
