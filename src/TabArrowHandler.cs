/*
 * Shows left and right scroll arrows for a draggable tab strip. On each drag or scroll, it
 * computes the offset NGUI would need to fit the parent's widget bounds inside the camera
 * viewport, and hides the arrow on a side with nothing more to scroll. isShowArrow is static, so
 * showArrow(false) stops setArrow from changing the arrows for every instance.
 */
using UnityEngine;

[System.Serializable]
public class TabArrowHandler : MonoBehaviour {

	public UIDraggableCamera draggableCamera;
	public UIButton arrowLeft;
    public UIButton arrowRight;
	
	private static bool isShowArrow = true;
	public static TabArrowHandler instance;
	
	public void Awake()
	{
		instance = this;
	}
	//===
	
	public virtual void showArrow(bool isShow)
	{
		// Missing arrow buttons are only logged, and only in debug builds.
		if(arrowLeft == null || arrowRight == null)
			if (Debug.isDebugBuild) Debug.LogError(this.name +"->沒有掛上左右箭頭按鈕物件");
		isShowArrow = isShow;
		arrowLeft.gameObject.SetActive(isShowArrow);
		arrowRight.gameObject.SetActive(isShowArrow);
	}
	//===
	public virtual void OnDrag(Vector2 delta) { setArrow();}
	public virtual void OnScroll(float delta) { setArrow();}
	//===
	public virtual Vector3 CalculateConstrainOffset()
	{
		Camera cam = draggableCamera.camera;
		Vector3 ulv,lrv;
		// Converts the camera's viewport rectangle from normalized units to screen pixels, then to
		// world space, for comparison with widget bounds.
		ulv = new Vector3(cam.rect.xMin * Screen.width, cam.rect.yMin * Screen.height, 0f);
		lrv = new Vector3(cam.rect.xMax * Screen.width, cam.rect.yMax * Screen.height, 0f);
		ulv = cam.ScreenToWorldPoint(ulv);
		lrv = cam.ScreenToWorldPoint(lrv);
		
		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(transform.parent);
		Vector2 min = new Vector2(bounds.min.x ,bounds.min.y);
		Vector2 max = new Vector2(bounds.max.x, bounds.max.y);

		return NGUIMath.ConstrainRect(min, max, ulv, lrv);
	}
	
	public virtual void setArrow()
	{
		Vector3 co = CalculateConstrainOffset();
		if(isShowArrow)
		{
			// A negative x offset hides the left arrow and a positive one hides the right arrow;
			// zero shows both.
			arrowLeft.gameObject.SetActive(co.x < 0? false : true);
			arrowRight.gameObject.SetActive(co.x > 0? false : true);
		}
	}
}
