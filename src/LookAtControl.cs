using UnityEngine;

/// <summary>
/// The point the player's head turns to: this dummy, kept depth units in front of the main camera
/// under the aim.
/// </summary>
[System.Serializable]
public class LookAtControl : MonoBehaviour
{
	public float depth = 10;
	
	public virtual void setPlayerTransform(Transform _player)
	{
		ModelAnimator animatorScript = _player.GetComponent<ModelAnimator>();
		if(animatorScript)
			animatorScript.SetLookAtTarget(transform);
	}
	
	public virtual void updateDummyPosition(Vector2 aimPivot)
	{
		Camera cam = Camera.main;
		if(cam)
			transform.position = cam.ScreenToWorldPoint(new Vector3(aimPivot.x, aimPivot.y, depth));
	}
}
