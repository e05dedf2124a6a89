/*
 * Drives a hostage held by a kidnapper on a lift: it rises to a waypoint, waits in STATUS_HELP,
 * then descends and leaves. It can't be targeted, since start_Attack and stop_Attack are empty.
 * Release comes either from setWithdraw or from setKidnapperDead, which first plays a wave in
 * STATUS_THANKS. GetUpMove and GetDownMove share moveCnt and savePos, and a rescue counts as a
 * save only if the kidnapper is dead.
 */
using System;
using UnityEngine;

/// <summary>
/// 人質AI
/// </summary>
[System.Serializable]
public class AI_HOSTAGE_KIDNAPPED : AI_HOSTAGE_BASE
{
	public static int ITEM_ID_LIFT_SPEED				= 0;//前進速度
	
	/// <summary>
	/// moveCnt is the Lerp parameter, grown by seconds; savePos is where the sideways move started.
	/// </summary>
	private float moveCnt = 0;
	private Vector3 savePos = Vector3.zero;
	private bool isKidnapperAlive = true;//誘拐犯は生きているか？
	private AI_KIDNAPPER_LIFT kidnapperAI;
	/// <summary>
	/// Vector3.zero here means no position has been saved.
	/// </summary>
	private Vector3 kidnappedPos = Vector3.zero;
	
	//初期化
	public override void Start ()
	{
		base.Start();
		
		savePos = transform.position;
		
		CharacterController cc = GetComponent(typeof(CharacterController)) as CharacterController;
		// With the CharacterController removed, the hostage is moved only by setting
		// transform.position.
		if(cc) Destroy(cc);
		
		aiAnimation.setMoveAction(AIAnimation_Hostage.ANIMATION_LIFT_MOVE_KIDNAPPED);
		aiAnimation.setIdleAction(AIAnimation_Hostage.ANIMATION_IDLE_KIDNAPPED);
		aiAnimation.setDeadAction(AIAnimation_Hostage.ANIMATION_DEAD_KIDNAPPED);//死
		aiAnimation.setFlashedAction(AIAnimation_Hostage.ANIMATION_FLASHED_KIDNAPPED);//スミ赤
		aiAnimation.setFlashResumeAction(AIAnimation_Hostage.ANIMATION_FLASH_RESUME_KIDNAPPED);//スミ赤からの回復
	}
	
	//ターゲットされた時に呼ばれる関数
	public override void start_Attack()
	{
	}
	
	//ターゲットが外された時に呼ばれる関数
	public override void stop_Attack()
	{
	}
	
	//初期状態
	public override void do_INIT ()
	{
		PickNextWaypoint(false);//経路を戻す方のポイントを取得
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_LIFT_MOVE_KIDNAPPED));//移動開始時のアニメーションに切り替え
		ai_status = STATUS_FORWARD;
		//まず、横位置に移動
		Vector3 pos = transform.position;
		// The same -0.4 x and +0.5 z shift is applied to both the hostage and its target, so it
		// stays offset from the path all the way up.
		pos.x = pos.x - 0.4f;
		transform.position = pos;
		pos = transform.position;
		pos.z = pos.z + 0.5f;
		transform.position = pos;
		target_waypointPosition.x -= 0.4f;
		target_waypointPosition.z += 0.5f;
		
	}

	public override void do_FORWARD (){ // 上に上がる移動
		// ai_status is set to HELP first because setKidnapperDead only acts from HELP onward; a
		// kidnapper killed during the climb is handled here on arrival.
		if(GetUpMove(temp_data[ITEM_ID_LIFT_SPEED])) {
			ai_status = STATUS_HELP;
			if(isKidnapperAlive) {
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_IDLE_KIDNAPPED));
				aiAnimation.fixDirection(true);//向きを固定します
			}else{
				//すでに誘拐犯は倒している
				setKidnapperDead();
			}
		}
	}
	
	/// <summary>
	/// 誘拐犯が生きているのでProgressで開放を待つ
	/// </summary>
	public override void do_HELP (){}
	
	/// <summary>
	/// 完了＆誘拐犯死んでいる場合のポーズ処理
	/// </summary>
	public override void do_THANKS (){
		RotateTowards(target.position);//Playerの方を向く
		if(!aiAnimation.isPlaying()) {
			setWithdrawStatus();
		}
	}
	
	/// <summary>
	/// 救助されて元の位置に移動
	/// </summary>
	public override void do_WITHDRAW (){
		// Once the hostage is down at the waypoint it goes to runaway and is removed.
		if(GetDownMove(temp_data[ITEM_ID_LIFT_SPEED])) {//下に下がる移動
			ai_status = STATUS_RUNAWAY;
		}
	}

	//逃亡完了時の処理
	public override void do_RUNAWAY (){
		gameControl.eraseNpc(gameObject);

		// A save is counted only if the kidnapper is dead; otherwise the hostage is just erased.
		if(!isKidnapperAlive) gameControl.updateHostageSave(); 
		
		if(hpScript.deadObject) Destroy(hpScript.deadObject);
		Destroy(this.gameObject);
	}
	
	//死亡した時
	public override void do_DEAD (){
		// The kidnapper, if set, is told the hostage died.
		if(kidnapperAI) kidnapperAI.setHostageDead();
		base.do_DEAD();
	}

	
	//上に移動
	public override bool GetUpMove(float speed)
	{
		//共通処理
		if(transform.position.y < target_waypointPosition.y) {
			// Rises speed units per second and is clamped at the target height. With speed 2 and a
			// 3-unit gap the climb takes 1.5 s.
			float lerpy = transform.position.y + (speed * Time.deltaTime);
			Vector3 pos = transform.position;
			pos.y=lerpy;
			transform.position=pos;
			
			if(transform.position.y >= target_waypointPosition.y) {
				float lerpyt = target_waypointPosition.y;
				pos = transform.position;
				pos.y=lerpyt;
				transform.position=pos;
			}
		}
		
		//横に移動
		if(moveCnt == 0) savePos = transform.position;
		float lerpx = Mathf.Lerp(savePos.x, target_waypointPosition.x, moveCnt);
		Vector3 pos2 = transform.position;
		pos2.x=lerpx;
		transform.position=pos2;
		
		float lerpz = Mathf.Lerp(savePos.z, target_waypointPosition.z, moveCnt);
		pos2 = transform.position;
		pos2.z=lerpz;
		transform.position=pos2;

		moveCnt += Time.deltaTime;
		
		if(transform.position.y >= target_waypointPosition.y) {
			// moveCnt is reset so the next move takes a new savePos. If the hostage is already at
			// or above the target when called, this returns true at once.
			moveCnt = 0;
			transform.position = target_waypointPosition;
			return true;
		}
		
		return false;//移動継続中
	}

	//下に移動
	public override bool GetDownMove(float speed)
	{
		//共通処理
		if(transform.position.y > target_waypointPosition.y) {
			// Mirrors GetUpMove: drops speed units per second, is clamped at the target height,
			// and shares moveCnt and savePos.
			float lerpy = transform.position.y - (speed * Time.deltaTime);
			Vector3 pos = transform.position;
			pos.y=lerpy;
			transform.position=pos;
			
			if(transform.position.y <= target_waypointPosition.y) {
				float lerpyt = target_waypointPosition.y;
				pos = transform.position;
				pos.y=lerpyt;
				transform.position=pos;
			}
		}
		
		//横に移動
		if(moveCnt == 0) savePos = transform.position;
		float lerpx = Mathf.Lerp(savePos.x, target_waypointPosition.x, moveCnt);
		Vector3 pos2 = transform.position;
		pos2.x=lerpx;
		transform.position=pos2;
		
		float lerpz = Mathf.Lerp(savePos.z, target_waypointPosition.z, moveCnt);
		pos2 = transform.position;
		pos2.z=lerpz;
		transform.position=pos2;
		
		moveCnt += Time.deltaTime;
		
		if(transform.position.y <= target_waypointPosition.y) {
			moveCnt = 0;
			transform.position = target_waypointPosition;
			return true;
		}
		
		return false;//移動継続中
	}

	//誘拐犯のスクリプトをセットする
	public override void setKidnapper(AI_KIDNAPPER_LIFT _kidnapperAI) {
		kidnapperAI = _kidnapperAI;
		(GetComponent(typeof(AIAnimation_Base)) as AIAnimation_Base).setAnimatorCullingModeAlways();//人質のアニメーションは必ず動かしておきたいので、Animatorの設定をAlwaysAnimateに変更
	}
	
	/// <summary>
	/// 扉が開いて人質が見える状態になった時に位置を保存しておく
	/// 誘拐犯のモデルの位置がずれてしまうため、その対応
	/// </summary>
	public override void saveKidnappedPos() {
		kidnappedPos = transform.position;
	}
	
	/// <summary>
	/// 誘拐犯がいなくなって、保存してあった位置に補正
	/// </summary>
	public override void setKidnappedPos() {
		// If no position was saved, the hostage stays where it is.
		if(kidnappedPos != Vector3.zero)
		transform.position = kidnappedPos;
	}
	
	/// <summary>
	/// 誘拐犯の死亡
	/// </summary>
	public override void setKidnapperDead() {
		isKidnapperAlive = false;
		
		// Acts only in statuses 3 to 6 (HELP through THANKS). Earlier, only the flag is set, and
		// do_FORWARD calls this again on arrival; from WITHDRAW on, nothing more happens.
		if(ai_status >= STATUS_HELP && ai_status < STATUS_WITHDRAW) {
			if(Debug.isDebugBuild) Debug.LogWarning(name+"->setKidnapperDead");
			setKidnappedPos(); //誘拐犯が死んでしまったので位置を補正
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_WAVE_KIDNAPPED));
			ai_status = STATUS_THANKS;
		}
	}
	
	/// <summary>
	/// Progressから呼ぶ用
	/// SetKidnappedPos+setWithdrawStatus
	/// </summary>
	public override void setWithdraw() {
		setKidnappedPos();//人質の位置を誘拐犯の位置のように補正
		setWithdrawStatus();
	}
	
	//その時の位置から帰還動作に変更
	//
	//共通処理
	// ・待ち状態の解除
	// ・進行方向固定の解除
	// ・次の経路データを設定
	public override void setWithdrawStatus() {
		aiAnimation.fixDirection(false);//進行方向固定を解除
		
		// The return path is rebuilt from waypoint 0 of this route, and the lift animation plays
		// again for the descent.
		curWayPoint = Find(enemyWayPointID, 0);//一番近いデータを取得
		setWaypoint(false, false);//corouch対応なし、コリジョンチェックもなし
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_LIFT_MOVE_KIDNAPPED));//移動アニメーションを実行

		ai_status = STATUS_WITHDRAW;
	}
}
