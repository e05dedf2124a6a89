using UnityEngine;

[System.Serializable]
public class RangeTarget : MonoBehaviour {

	public Transform[] allDummy;
	public int objNumber;
	public GameObject[] dummyObj;
	
	public virtual void  Start () {		
		dummyObj = new GameObject[ allDummy.Length];
		objNumber = 0;
	}
	
	public virtual void Update () {
		
	}
	
	/// <summary>
	/// Places _go on a random free dummy; returns false when every slot is counted as taken.
	/// </summary>
	public virtual bool setDummyObj( GameObject _go) {
		int[] freeSlots = null;
		int id = 0;
		int len = 0;
		bool isSpawn = false;
		
		if( objNumber >= dummyObj.Length)
			return false;
		
		// Free slots are collected, at most as many as objNumber leaves; targets still falling hold
		// their slots, so fewer may be found.
		freeSlots = new int[ dummyObj.Length - objNumber];
		for( ; id < dummyObj.Length; id++ ) {
			if( dummyObj[id] == null) {
				freeSlots[ len++] = id;
				if( len >= freeSlots.Length ) {
					break;
				}
			}
		}
		
		if( len == 0 )
			return false;
		// Only the len free slots found are picked from, so the first pick is a null slot.
		do {			
			int rnd = freeSlots[Random.Range(0, len)];			
			if( dummyObj[rnd] == null ) {
				dummyObj[rnd] = _go;
			
				_go.transform.parent = allDummy[rnd];
				_go.transform.localPosition = Vector3.zero;
				_go.transform.localRotation = Quaternion.identity;
			
				// Only the dummy's pose is copied; the object is detached again.
				_go.transform.parent = null;
				objNumber++;
				isSpawn = true;
				break;
			}
			
		} while(true);
		
		
		
		
		return isSpawn;

	}
	
	/// <summary>
	/// Callers must call this when a placed object leaves so objNumber keeps matching the filled
	/// slots.
	/// </summary>
	public virtual void subObjNumber() {
		objNumber--;
	}
	
}
