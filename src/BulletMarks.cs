using UnityEngine;

/// <summary>
/// A bullet hole. Its texture holds one cell per HitType side by side; GenerateDecal shows the
/// cell of the surface hit, sticks the mark to the object hit so it moves with it, and removes the
/// mark after lifeTime seconds.
/// </summary>
[System.Serializable]
public class BulletMarks : MonoBehaviour
{
	public float lifeTime = 10;
	
	public virtual void GenerateDecal(HitType hitType, GameObject affectedObject)
	{
		if(renderer && renderer.material)
		{
			int count = System.Enum.GetValues(typeof(HitType)).Length;
			renderer.material.SetTextureScale("_MainTex", new Vector2(1.0f / count, 1));
			renderer.material.SetTextureOffset("_MainTex", new Vector2((float)hitType / count, 0));
		}
		transform.parent = affectedObject.transform;
		Destroy(gameObject, lifeTime);
	}
}
