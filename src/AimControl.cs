using UnityEngine;

/// <summary>
/// Crosshair of the gun in hand: aimCurser sits at the aim point (screen pixels, placed on the
/// 480-high NGUI root) and its bars (up, down, left, right) stand gap + stabilityRange from its
/// centre. A shot spreads the bars by the weapon's expand; they close again at its resume rate.
/// </summary>
[System.Serializable]
public class AimControl : MonoBehaviour
{
	public Transform aimCurser;
	public Transform[] crosshairs = new Transform[4];
	public float gap = 10;
	public float stabilityRange = 0;
	public float stabilityMax = 60;
	
	Vector2 aimPos;
	Vector2 offsetPos;
	float expand;
	float expandResume;
	
	public virtual void init(Vector2 aimCurserPos)
	{
		aimPos = aimCurserPos;
		offsetPos = Vector2.zero;
		stabilityRange = 0;
		updateAim();
	}
	
	public virtual void setCrosshairExpand(float _expand, float _resume)
	{
		expand = _expand;
		expandResume = _resume;
	}
	
	/// <summary>
	/// Called after each shot with the current range, which the expand then widens.
	/// </summary>
	public virtual void setAimStability(float _range)
	{
		stabilityRange = Mathf.Min(_range + expand, stabilityMax);
		updateAim();
	}
	
	/// <summary>
	/// The recoil kick, drawn on top of the aim point.
	/// </summary>
	public virtual void setOffsetPos(Vector2 _offset)
	{
		offsetPos = _offset;
		updateAim();
	}
	
	/// <summary>
	/// Once the gun is steady again (_isStable) any kick left over is dropped.
	/// </summary>
	public virtual void setPosition(Vector2 _pos, bool _isStable)
	{
		aimPos = _pos;
		if(_isStable)
			offsetPos = Vector2.zero;
		updateAim();
	}
	
	public virtual void showAim(bool _show)
	{
		if(aimCurser)
			aimCurser.gameObject.SetActive(_show);
	}
	
	public virtual void Update()
	{
		if(stabilityRange > 0)
		{
			stabilityRange = Mathf.Max(0, stabilityRange - expandResume * Time.deltaTime);
			updateAim();
		}
	}
	
	void updateAim()
	{
		if(!aimCurser)
			return;
		float scale = 480.0f / Screen.height;
		Vector2 pos = aimPos + offsetPos;
		aimCurser.localPosition = new Vector3((pos.x - Screen.width / 2.0f) * scale, (pos.y - Screen.height / 2.0f) * scale, 0);
		Vector3[] dir = new Vector3[] {Vector3.up, -Vector3.up, -Vector3.right, Vector3.right};
		for(int i = 0; i < crosshairs.Length && i < 4; i++)
			if(crosshairs[i])
				crosshairs[i].localPosition = dir[i] * (gap + stabilityRange);
	}
}
