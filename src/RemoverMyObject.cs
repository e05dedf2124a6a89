/*
 * Destroys its GameObject removeTime seconds after it starts.
 */
using UnityEngine;

public class RemoverMyObject : MonoBehaviour 
{
	public float removeTime = 3;

	public void  Start ()
	{
		Destroy(gameObject, removeTime);
	}
}
