/*
 * Pairs a GameObject with a time limit and a zero-started counter.
 */
using UnityEngine;

[System.Serializable]
public class TShowObject {
	public GameObject go;
	public float timeUp;
	public float timecnt;
	
	public TShowObject( GameObject _go, float _time_up) {
		go = _go;
		timeUp = _time_up;
		timecnt = 0;
	}
}
