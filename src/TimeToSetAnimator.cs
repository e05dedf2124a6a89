/*
 * Holds one delayed animator request: an object name, a delay in seconds with an elapsed counter
 * starting at 0, a state name and kind, and an optional Hashtable left null by the four-argument
 * constructor.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class TimeToSetAnimator
{
	public string 	name;		//gameObject名
	public float 	time;		//指定時間
	public float 	timeCnt;	//経過時間
	public string 	doName;		//Animationステートに渡す名前
	public DO_KIND 	doKind;		//Animationステート
	public Hashtable ht;
	
	public TimeToSetAnimator(string _name,float _time,string _doName,DO_KIND _kind){
		name = _name;
		time = _time;
		timeCnt = 0;
		doName = _doName;
		doKind = _kind;
		
		ht = null;
	}
	public TimeToSetAnimator(string _name,float _time,string _doName,DO_KIND _kind,Hashtable _ht){
		name = _name;
		time = _time;
		timeCnt = 0;
		doName = _doName;
		doKind = _kind;
		
		ht = _ht;
	}
}
