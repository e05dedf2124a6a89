/*
 * Calls Util.getHFOV once at start; Update does nothing.
 */
using UnityEngine;

public class main : MonoBehaviour 
{
	public void  Start ()
	{
		Util.getHFOV();
	}

	public void  Update ()
	{
	
	}
}
