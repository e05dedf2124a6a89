using UnityEngine;

/// <summary>
/// Lobs a thrown projectile (an enemy grenade) along an arc onto targetTF + targetAddPos, or onto
/// targetAddPos itself without a target, arriving after lobTime seconds, when its Grenade_Remover
/// goes off. The lob is marked by an iTween component: a collision on the way removes it, and the
/// projectile is then left to fall.
/// </summary>
[System.Serializable]
public class Bomb : MonoBehaviour
{
	public Transform targetTF;
	public Vector3 targetAddPos;
	public bool IsTarget = false;
	public float lobTime = 1.5f;
	public float lobHeight = 2.0f;
	
	Vector3 startPos;
	float lobCnt = 0;
	iTween tween;
	
	public virtual void Start()
	{
		startPos = transform.position;
		tween = gameObject.AddComponent<iTween>();
	}
	
	public virtual void Update()
	{
		if(!tween)
			return;
		lobCnt += Time.deltaTime;
		float t = Mathf.Clamp01(lobCnt / lobTime);
		Vector3 end = (IsTarget && targetTF) ? targetTF.position + targetAddPos : targetAddPos;
		transform.position = Vector3.Lerp(startPos, end, t) + Vector3.up * (4 * lobHeight * t * (1 - t));
		if(t >= 1)
			Destroy(tween);
	}
}
