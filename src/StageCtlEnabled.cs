/*
 * Streams stage objects according to the main camera's position. Every 0.5 s, Update compares the
 * camera's local x against per-index thresholds in two parallel sets of arrays. Objects whose open
 * distance has been passed are activated, and the first active object whose close distance has
 * been passed is destroyed, moving the starting index past it. Start fills unassigned way objects
 * by name, leaves only the first active, and destroys the listed helper objects.
 */
using UnityEngine;

[System.Serializable]
public class StageCtlEnabled : MonoBehaviour
{
	public float[]		closeDistance;
	public float[]		openDistance;
	public GameObject[]			closeGO;

	public float[]		closeWayDistance;
	public float[]		openWayDistance;
	public GameObject[]			closeWayGO;
	public string		closeWayGOName	= "sorte";
	public Transform	targetTF;
	public int			cnt				= 0;
	public int			cntWay			= 0;
	public Transform []	rangePoint;
	float				checkTime		= 0.5f;
	float				checkTimeCnt;
	public GameObject[]			needDestroyGO;

	public virtual void Start ()
	{
		int			i;
		// way オブジェクトを追加
		for (i = 0; i < closeWayGO.Length; i++) {
			if(Debug.isDebugBuild)
				Debug.Log("closeWayGO name=" + GameObject.Find (closeWayGOName + string.Format ("{0:00}", i + 1)));

			// Missing entries are found by name plus a two-digit 1-based suffix, so index 0 looks
			// up "sorte01" with the default name; only index 0 stays active.
			if (!closeWayGO[i])		
				closeWayGO[i] = GameObject.Find (closeWayGOName + string.Format ("{0:00}", i + 1));
			if (closeWayGO[i])		closeWayGO[i].SetActiveRecursively (i == 0);
		}
		// Overrides any targetTF set in the Inspector.
		targetTF	= Camera.main.transform;
		int			len;
		len = needDestroyGO.Length;
		for (i = 0; i < len; i++)
		{
			Destroy (needDestroyGO[i]);
		}
		len = rangePoint.Length;
		for (i = 0; i < len; i++)
		{
			Destroy (rangePoint[i].gameObject);
		}
	}
	public virtual void Update ()
	{
		checkTimeCnt	+= Time.deltaTime;
		if (checkTimeCnt < checkTime)
			return;
		checkTimeCnt	= 0;
		
		// closeDistance, openDistance and closeGO share one index and must be at least as long as
		// closeDistance. Entries below cnt are already destroyed and are skipped. Example: with
		// closeDistance {10, -20} and the camera at x = 5, closeGO[0] is destroyed, cnt becomes 1
		// and the pass ends at the break.
		for (int lp = cnt; lp < closeDistance.Length; lp++)
		{
			// 閉じる処理
			if (targetTF.localPosition.x < closeDistance[lp])
			{
				if (closeGO[lp] && closeGO[lp].active)
				{
					Destroy (closeGO[lp]);
					cnt	= lp + 1;
					break;
				}
			}
			// 開く処理
			if (targetTF.localPosition.x <  openDistance[lp])
			{
				if (closeGO[lp] && ! closeGO[lp].active) closeGO[lp].SetActiveRecursively (true);
			}
		}
		
		// Same scheme for the way objects, tracked by cntWay.
		for (int lp = cntWay; lp < closeWayDistance.Length; lp++)
		{
			// 閉じる処理
			if (targetTF.localPosition.x < closeWayDistance[lp])
			{
				if (closeWayGO[lp] && closeWayGO[lp].active)
				{
					Destroy (closeWayGO[lp]);
					cntWay	= lp + 1;
					break;
				}
			}
			// 開く処理
			if (targetTF.localPosition.x <  openWayDistance[lp])
			{
				if (closeWayGO[lp] && ! closeWayGO[lp].active) closeWayGO[lp].SetActiveRecursively (true);
			}
		}
	}
}
