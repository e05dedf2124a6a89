/*
 * Base for hostage AIs: Update runs the do_ handler that matches ai_status each frame, and
 * subclasses override those handlers. start_Attack and stop_Attack report the hostage to
 * gameControl, and isLeaving makes stop one-shot and blocks targeting once set. do_RUNAWAY removes
 * and destroys the object, do_DEAD reports a kill, and the empty virtual hooks let any hostage
 * type be called through this class.
 */
using System;
using UnityEngine;

/// <summary>
/// 人質AI
/// </summary>
[System.Serializable]
public class AI_HOSTAGE_BASE : AI_Base
{
	protected static int STATUS_INIT					= 0;//初期化
	protected static int STATUS_ENTER					= 1;//侵入
	protected static int STATUS_FORWARD					= 2;//移動
	protected static int STATUS_HELP					= 3;//助けて動作中
	protected static int STATUS_HIT						= 4;//銃で撃たれた
	protected static int STATUS_AFRAID					= 5;//イタイ動作中
	protected static int STATUS_THANKS					= 6;//ありがとう動作中
	protected static int STATUS_WITHDRAW				= 7;//救出されて帰還動作中
	protected static int STATUS_RUNAWAY					= 8;//逃亡
	protected static int STATUS_INTERRUPT				= 9;//退場中
	
	/// <summary>
	/// Values held in targetedStatus and read back through getTargetStatus.
	/// </summary>
	public static int TARGET_UNAVAILABLE				= 0;//ターゲット対象外
	public static int TARGET_AVAILABLE					= 1;//ターゲット対象
	public static int TARGET_ATTACK						= 2;//ターゲット攻撃中

	protected int ai_status;//AIの現在状態を記憶
	protected bool isLeaving;//退場しているかのフラグ
	
	protected int targetedStatus;
	
	// 待機状態
	public AI_HOSTAGE_BASE() {
		ai_status = STATUS_INIT;
		targetedStatus = TARGET_UNAVAILABLE;
	}

	//初期化
	public override void Start ()
	{
		base.Start();
		
		// temp_data is the float copy of AI_Data that subclasses index with their ITEM_ID values;
		// with no AI_Data it is left as it was.
		if(AI_Data != null) temp_data = (float[])AI_Data.ToBuiltin(typeof(float));
		// With a waypoint set, the hostage starts on it.
		if(curWayPoint) transform.position = curWayPoint.transform.position;
		
	}
	
	//ターゲットされた時に呼ばれる関数
	public override void start_Attack()
	{
		if(!isLeaving) {
			targetedStatus = TARGET_AVAILABLE;
			gameControl.updateHostage(true, this);
		}
	}
	
	//ターゲットが外された時に呼ばれる関数
	public override void stop_Attack()
	{
		// After the first call, both this method and start_Attack do nothing, so gameControl is
		// told of removal only once.
		if(!isLeaving) {
			isLeaving = true;
			targetedStatus = TARGET_UNAVAILABLE;
			gameControl.updateHostage(false, this);
		}
	}
	
	public override void Update ()
	{
		// base.Update runs before the state handler.
		base.Update();
		
		//移動
		if(ai_status == STATUS_INIT) {
			do_INIT();
		}
		else if(ai_status == STATUS_ENTER) do_ENTER();
		else if(ai_status == STATUS_FORWARD) do_FORWARD();
		else if(ai_status == STATUS_HELP) do_HELP();
		else if(ai_status == STATUS_HIT) do_HIT();
		else if(ai_status == STATUS_AFRAID) do_AFRAID();
		else if(ai_status == STATUS_THANKS) do_THANKS();
		else if(ai_status == STATUS_WITHDRAW) do_WITHDRAW();
		else if(ai_status == STATUS_RUNAWAY) do_RUNAWAY();
	}
	
	public override void do_INIT (){}

	public override void do_ENTER (){}

	public override void do_FORWARD (){}

	public override void do_HELP (){}

	public override void do_HIT (){}

	public override void do_AFRAID (){}

	public override void do_THANKS (){}

	public override void do_WITHDRAW (){}

	//逃亡完了時の処理
	public override void do_RUNAWAY (){
		// The dead-body object, if one exists, is destroyed along with the hostage.
		gameControl.eraseNpc(gameObject);
		gameControl.updateHostageSave();
		if(hpScript.deadObject) Destroy(hpScript.deadObject);
		Destroy(this.gameObject);
	}
	
	//死亡した時
	public override void do_DEAD (){
		// The hostage is removed from gameControl's targeted hostages before the kill is counted.
		gameControl.updateHostage(false, this);
		gameControl.updateHostageKill();
		
		base.do_DEAD();
	}
	
	public override void setTargetStatus(int _targetedStatus){targetedStatus = _targetedStatus;}
	public override int getTargetStatus(){return targetedStatus;}
	public virtual void Awake() {}
	public virtual void doStart() {}
	public virtual void stopAFRAID() {}
	public virtual int getLeftDistance() { return 0; }
	public virtual bool GetUpMove(float speed) { return false; }
	public virtual bool GetDownMove(float speed) { return false; }
	public virtual void setKidnapper(AI_KIDNAPPER_LIFT _kidnapperAI) {}
	public virtual void setKidnapperDead() {}
	public virtual void saveKidnappedPos() {}
	public virtual void setKidnappedPos() {}
	public virtual void setWithdraw() {}
	public virtual void setWithdrawStatus() {}

}
