/*
 * Acts as a one-second cooldown flag: setEnabledEffect raises isEffect and restarts the timer, and
 * Update clears the flag once more than one second has passed.
 */
using UnityEngine;

[System.Serializable]
public class StageObjEffect : MonoBehaviour
{
	public bool			isEffect;
	float				timeToCheck	= 1f;
	float				timeToCheckCnt;
	// ENEMYが自分で動かせない物にめり込んだ時パーティクルが出続ける問題が解決しないのでこの処理を入れる
	public virtual void Update ()
	{
		if (isEffect)
		{
			timeToCheckCnt	+= Time.deltaTime;
			// 待機中
			if (timeToCheckCnt > timeToCheck)
			{
				// 待機終了
				isEffect		= false;
				timeToCheckCnt	= 0f;
			}
		}
	}

	public virtual void setEnabledEffect ()
	{
		isEffect		= true;
		timeToCheckCnt	= 0f;
	}
}
