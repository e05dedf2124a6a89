using UnityEngine;

public static class Util
{
	/// <summary>Horizontal field of view of the main camera in degrees, from its vertical one and
	/// the screen aspect; 0 without a main camera.</summary>
	public static float getHFOV()
	{
		Camera camera = Camera.main;
		if(camera == null) return 0;
		double halfV = camera.fieldOfView * System.Math.PI / 360;
		return (float)(System.Math.Atan(System.Math.Tan(halfV) * Screen.width / Screen.height) * 360 / System.Math.PI);
	}

	/// <summary>The bit position of a flag: 1 gives 0, 2 gives 1, 4 gives 2.</summary>
	public static int getPowerof2(int flag)
	{
		int position = 0;
		while(flag > 1) {
			flag >>= 1;
			position++;
		}
		return position;
	}
}
