using UnityEngine;

/// <summary>
/// Spread and recoil of the gun in hand, in screen pixels. Each shot lands hitPos away from the
/// aim, at random within the current spread, then widens the spread and kicks the aim up
/// (deviationAimPos, which the crosshair follows). Both settle back over time.
/// </summary>
[System.Serializable]
public class AccuracyControl : MonoBehaviour
{
	public Vector2 deviationAimPos;
	public Vector2 hitPos;
	public bool isRecoil = false;
	public bool isEnable = true;
	public float spread = 0;
	
	int deviation;			// widest spread
	float deviationUnit;	// spread added by a shot
	float shakeResume;		// spread recovered per second
	int recoil;				// kick of a shot
	float recoilMax;		// the kick stops at recoil * recoilMax
	int recoilResume;		// kick recovered per second
	float recoilHold;		// the kick holds for one shot interval before it settles
	float recoilHoldCnt;
	
	public virtual void SetAimData(bool isRepeatFire, int _deviation, float _deviationUnit, float _shakeResume, int _recoil, float _recoilMax, int _recoilResume, float shootTime)
	{
		deviation = _deviation;
		deviationUnit = _deviationUnit;
		shakeResume = _shakeResume;
		recoil = _recoil;
		recoilMax = _recoilMax;
		recoilResume = _recoilResume;
		recoilHold = shootTime;
		reset();
	}
	
	/// <summary>
	/// Called once per shot.
	/// </summary>
	public virtual void GetAimDeviationPos()
	{
		if(!isEnable)
			return;
		hitPos = new Vector2(Random.Range(-spread, spread), Random.Range(-spread, spread));
		spread = Mathf.Min(spread + deviationUnit, deviation);
		deviationAimPos.y = Mathf.Min(deviationAimPos.y + recoil, recoil * recoilMax);
		isRecoil = deviationAimPos.y > 0;
		recoilHoldCnt = recoilHold;
	}
	
	/// <summary>
	/// Off in sniper mode: shots then go exactly where the scope points.
	/// </summary>
	public virtual void setEnable(bool _enable)
	{
		isEnable = _enable;
		if(!_enable)
			reset();
	}
	
	public virtual void Update()
	{
		spread = Mathf.Max(0, spread - shakeResume * Time.deltaTime);
		if(recoilHoldCnt > 0)
		{
			recoilHoldCnt -= Time.deltaTime;
			return;
		}
		deviationAimPos.y = Mathf.Max(0, deviationAimPos.y - recoilResume * Time.deltaTime);
		isRecoil = deviationAimPos.y > 0;
	}
	
	void reset()
	{
		spread = 0;
		deviationAimPos = Vector2.zero;
		hitPos = Vector2.zero;
		isRecoil = false;
		recoilHoldCnt = 0;
	}
}
