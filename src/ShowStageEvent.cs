/*
 * Shows level-number prefabs at two anchor transforms and turns three stage objects on or off.
 * SetLevel clones LevelNumberObject entries for the big and small level, destroying its previous
 * clones first, and parents each to its anchor. Each Open or Close method toggles one stage object
 * recursively and, in debug builds, logs when it is unassigned.
 */
using UnityEngine;

[System.Serializable]
public class ShowStageEvent : MonoBehaviour {
	
	public GameObject Stage1 = null;
	public GameObject Stage2 = null;
	public GameObject Stage3 = null;
	
	public int LevelBig = 1;
	public int LevelSmall = 1;
	public Transform DummyLevelBig;
	public Transform DummyLevelSmall;	
	public GameObject[] LevelNumberObject;
	
	/// <summary>
	/// Clones from the last SetLevel call, kept so the next call can remove them.
	/// </summary>
	private GameObject LevelBigObject = null;
	private GameObject LevelSmallObject = null;
	
	public virtual void SetLevel( int levelBig, int levelSmall) {
		// Returns before storing the levels, so LevelBig and LevelSmall keep their previous
		// values.
		if( DummyLevelBig == null || DummyLevelSmall == null || LevelNumberObject.Length == 0 ) {
			if( Debug.isDebugBuild )
				Debug.LogError(" *SetLevel() - DummyLevelBig or DummyLevelSmall or LevelNumberObject is Empty !");			
			return;
		}
		
		LevelBig = levelBig;
		LevelSmall = levelSmall;
		
		// The prefab index is level minus one, so zero is raised to 1; levels must stay within 1
		// to LevelNumberObject.Length.
		if( LevelBig == 0 ) {
			if( Debug.isDebugBuild )
				Debug.LogError(" *SetLevel() - LevelBig   == 0 ");			
			LevelBig = 1;
		}		
		if( LevelSmall == 0 ) {			
			if( Debug.isDebugBuild )			
				Debug.LogError(" *SetLevel() - LevelSmall  == 0 ");			
			LevelSmall = 1;
		}
		
			
		
		// Big Stage
		if( LevelBigObject != null )
				Destroy( LevelBigObject );
			// Example: LevelBig 3 clones LevelNumberObject[2] at the big anchor.
			LevelBigObject = Instantiate( LevelNumberObject[ (LevelBig-1)], DummyLevelBig.position, DummyLevelBig.rotation) as GameObject;
			LevelBigObject.transform.parent = DummyLevelBig;
		
		
		// Small Stage		
		if( LevelSmallObject != null )
				Destroy( LevelSmallObject );
			LevelSmallObject = Instantiate( LevelNumberObject[ (LevelSmall-1)], DummyLevelSmall.position, DummyLevelSmall.rotation) as GameObject;
			LevelSmallObject.transform.parent = DummyLevelSmall;
		
			
	}
	
	public virtual void Close1() {
		if( Stage1 != null )
			Stage1.SetActiveRecursively( false );		
		else {
			if( Debug.isDebugBuild )
				Debug.LogError(" *Close1() - Stage1  is Empty !");
		}		
	}
	
	public virtual void Close2() {
		if( Stage2 != null )
			Stage2.SetActiveRecursively( false );
		else {
			if( Debug.isDebugBuild )
				Debug.LogError(" *Close2() - Stage2  is Empty !");
		}		
	}
	
	public virtual void Close3() {
		if( Stage3 != null )
			Stage3.SetActiveRecursively( false );
		else {
			if( Debug.isDebugBuild )
				Debug.LogError(" *Close3() - Stage3  is Empty !");
		}		
	}	
	
	public virtual void Open1() {
		if( Stage1 != null )
			Stage1.SetActiveRecursively( true );
		else {
			if( Debug.isDebugBuild )
				Debug.LogError(" *Open1() - Stage1  is Empty !");
		}
	}
	
	public virtual void Open2() {
		if( Stage2 != null )
			Stage2.SetActiveRecursively( true );
		else {
			if( Debug.isDebugBuild )
				Debug.LogError(" *Open2() - Stage2  is Empty !");
		}
	}
	
	public virtual void Open3() {
		if( Stage3 != null )
			Stage3.SetActiveRecursively( true );
		else {
			if( Debug.isDebugBuild )
				Debug.LogError(" *Open3() - Stage3  is Empty !");
		}		
	}
	
	// for animation events
	public virtual void DelMySelft() {
		Destroy( gameObject );
	}
}
