using UnityEngine;

/// <summary>
/// Budget of particle spawns (spent shells) per frame shared by every gun, so a crowd of enemies
/// firing together does not flood the scene.
/// </summary>
public static class VRParticleMax
{
	public static int maxPerFrame = 3;
	static int frame = -1;
	static int count = 0;
	
	public static bool getCanMakeEnemyPar()
	{
		if(frame != Time.frameCount)
		{
			frame = Time.frameCount;
			count = 0;
		}
		return count++ < maxPerFrame;
	}
}
