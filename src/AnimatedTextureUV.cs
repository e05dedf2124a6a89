/*
 * Plays a sprite-sheet animation by moving the material's main-texture offset across a grid of
 * uvAnimationTileX by uvAnimationTileY tiles. In once mode, framesPerSecond serves as the total
 * duration: scaled elapsed time maps onto all tiles, and the object is deactivated when the time
 * runs out. In loop mode, the frame follows Time.time times framesPerSecond.
 */
using UnityEngine;

public class AnimatedTextureUV : MonoBehaviour 
{
	public int uvAnimationTileX = 4;
	public int  uvAnimationTileY = 2;
	public bool playOnce = true;
	public float framesPerSecond = 2;
	private int index = -1;
	private float playOnceTime = 0;
	
	public float realTime = 0f;
	
	public void  SetPlayOnceTime (float time)
	{
		playOnceTime = time;
		realTime = Time.realtimeSinceStartup;
	}

	public void  Start ()
	{
		if(playOnce)
		    animateOnce(framesPerSecond);
		else
		    animateLoop(framesPerSecond);
	}

	public void  animateOnce (float playTime)
	{
		framesPerSecond = playTime;
		index = -1;
		playOnceTime = 0;
		playOnce = true;
		
		realTime = Time.realtimeSinceStartup;
		Update();
	}

	public void  animateLoop (float playTime)
	{
		framesPerSecond = playTime;
		index = -1;
		playOnce = false;
		Update();
	}

	public void  Update ()
	{
		int newIndex;
		
		if(playOnce)
		{
			// Turns the unscaled time since the last frame into scaled time before adding it, so
			// setting timeScale to 0 also pauses once playback.
			realTime = (Time.realtimeSinceStartup - realTime)*Time.timeScale;
			playOnceTime += realTime;
			realTime = Time.realtimeSinceStartup;
			if(playOnceTime > framesPerSecond)
			{
				gameObject.active = false;
				return;
			}
			// With 4x2 tiles and a duration of 2, 1.0 s elapsed gives index 1.0*8/2 = 4.
			newIndex = (int)(playOnceTime*(uvAnimationTileX * uvAnimationTileY)/framesPerSecond);
		}
		else
		    newIndex = (int)(Time.time * framesPerSecond);

		// Skips material updates while the frame has not changed.
		if(newIndex != index)
		    index = newIndex;
		else
		    return;
		
		index = index % (uvAnimationTileX * uvAnimationTileY);

		// Size of every tile
		var size = new Vector2(1f/uvAnimationTileX, 1f/uvAnimationTileY);
		
		// split into horizontal and vertical index
		var uIndex = index % uvAnimationTileX;
		var vIndex = index / uvAnimationTileX;

		// build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		var offset = new Vector2(uIndex * size.x, 1f - size.y - vIndex * size.y);
		
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
	}
}
