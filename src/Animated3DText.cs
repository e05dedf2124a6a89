/*
 * Runs a floating text effect. Start places the object at the target's position (or its own) plus
 * posShift. Update then slides it by aniOffset over aniTime seconds, optionally fades its
 * material, and destroys the object when the time is up.
 */
using UnityEngine;

public class Animated3DText : MonoBehaviour 
{
	public Color FontColor = Color.white;
	public Transform targetTransform;
	public Vector3 posShift = Vector3.zero;
	public float aniTime = 2.0f;
	public Vector3 aniOffset = new Vector3(0,0.25f,0);
	public bool FadeOut = true;
	
	private Transform thisTransform;
	private float passTime = 0;
	private Vector3 startPosition;
	private Vector3 endPosition;
	private Material material;
	
	public void  Awake ()
	{
		material = renderer.material;
		material.color = FontColor;
	}

	public void  Start ()
	{
		thisTransform = transform;
		
		// If no target is assigned, the object's own position is the starting point.
		thisTransform.position = ((!targetTransform) ? thisTransform.position : targetTransform.position) + posShift;
		startPosition = thisTransform.position;
		endPosition = thisTransform.position + aniOffset;
	}

	public void  Update ()
	{
		passTime += Time.deltaTime;
		if(passTime >= aniTime)
		{
			Destroy(thisTransform.gameObject);
			return;
		}
		
		thisTransform.position = Vector3.Lerp(startPosition, endPosition, passTime/aniTime);
		if(FadeOut)
		{
			var curColor = material.color;
			// Alpha falls linearly from 3 to 0, so it stays at or above 1 for the first two thirds
			// of aniTime; at half time it is 1.5.
			curColor.a = Mathf.Lerp(3,0,passTime/aniTime);
			material.color = curColor;
		}
	}
}
