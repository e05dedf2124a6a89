/*
 * Rescales a BoxCollider once, at Start, from a layout built for a screen Base_ScreenSize pixels
 * across to the current screen. In width mode it scales the collider's x center and size by
 * Screen.width; otherwise it scales its y center and size by Screen.height.
 */
using UnityEngine;

[System.Serializable]
public class ColliderResize : MonoBehaviour {
	public BoxCollider	mcollider;
	/**
	 * 相對螢幕寬度
	 */
	public bool			Relative_ScreenWidth = true;
	public float		Base_ScreenSize = 1138f;
		
	public virtual void Awake () {
		if(!mcollider) mcollider = gameObject.collider as BoxCollider;
	}
	
	public virtual void Start () {
		if (Relative_ScreenWidth) {
			// Example: a center.x of 100 on a 2276-pixel-wide screen becomes 100 * 2276 / 1138 =
			// 200.
			float temp_Width = mcollider.center.x * Screen.width / Base_ScreenSize;
			mcollider.center = new Vector3(temp_Width,mcollider.center.y,mcollider.center.z);
			
			temp_Width = mcollider.size.x * Screen.width / Base_ScreenSize;
			mcollider.size = new Vector3(temp_Width,mcollider.size.y,mcollider.size.z);
		} else {
			float temp_Height = mcollider.center.y* Screen.height  / Base_ScreenSize;
			mcollider.center = new Vector3(mcollider.center.x,temp_Height,mcollider.center.z);
			
			temp_Height = mcollider.size.y  *Screen.height  / Base_ScreenSize;
			mcollider.size = new Vector3(mcollider.size.x,temp_Height,mcollider.size.z);
		}
	}
}
