/*
 * Drives an enemy that runs along its waypoint path and shoots in timed bursts. Update moves it
 * every frame from STATUS_FORWARD upward, using a speed slot from temp_data, and switches to
 * STATUS_RUNAWAY when doMove reports the path done; then the base Update runs the current state.
 * Targeting enters STATUS_SELECT_TARGET, do_WAIT_ATTACK waits and then starts STATUS_ATTACK, and
 * do_ATTACK plays the AI_Attack_Action entries over several rounds before reloading or reselecting
 * a target. The isAnimatorLookAt flag records whether Animator look-at is on, so a reload can
 * switch it off and the next wait switch it back on.
 */
using System;
using UnityEngine;

/// <summary>
/// 走り攻撃タイプの敵AI
/// </summary>
[System.Serializable]
public class AI_ENEMY_RUN_ATTACK : AI_ENEMY_BASE
{
	/// <summary>
	/// The ITEM_ID values are indexes into temp_data; the left and right speeds sit at 0 and 1 so
	/// the facing direction can be added to the left index.
	/// </summary>
	public static int ITEM_ID_FORWARD_SPEED_LEFT	= 0;//移動速度
	public static int ITEM_ID_FORWARD_SPEED_RIGHT	= 1;//移動速度
	public static int ITEM_ID_FORWARD_SPEED			= 2;//移動速度
	public static int ITEM_ID_ATTACK_WAIT_TIME		= 3;//攻撃前待ち時間
	public static int ITEM_ID_ATTACK_PERIOD			= 4;//攻撃間隔
	public static int ITEM_ID_ATTACK_COUNT			= 5;//攻撃回数
	public static int ITEM_ID_ATTACK_LOOP_COUNT		= 6;//攻撃ループ回数
	public static int ITEM_ID_ATTACK_HOSTAGE		= 7;//攻撃間隔中に人質を狙う確率（％）

	// 攻撃時にAnimatorのLookAtをやめるために
	private bool isAnimatorLookAt;

	//初期化
	public override void Start ()
	{
		base.Start();
		// Both attack flags are cleared at start, so this enemy begins with neither side able to
		// attack.
		isAttackableRight = false;
		isAttackableLeft = false;
		
		// An enemy placed below y = 0 is lifted to y = 1; any other height is kept.
		if(transform.position.y < 0) {
			Vector3 pos = transform.position;
			pos.y = 1;
			transform.position = pos;
		}
	}
	
	public override void Update ()
	{
		// Movement runs in every status whose value is not below STATUS_FORWARD, so the enemy
		// keeps running while it waits, attacks and reloads. It runs before base.Update, so the
		// state handler sees the position for this frame.
		if (ai_status >= STATUS_FORWARD) {
			//方向移動時と通常移動の処理を合わせる
			currentSpeedIdx = (isDynamic ?ITEM_ID_FORWARD_SPEED_LEFT+aiAnimation.getDirection():ITEM_ID_FORWARD_SPEED);
			if (doMove(temp_data[currentSpeedIdx], false)) {//移動完了
				ai_status = STATUS_RUNAWAY;//逃亡する
			}
		}
		
		base.Update ();
	}
	
	public override void start_Attack()
	{
		base.start_Attack();
		resetActionData();
		ai_status = STATUS_SELECT_TARGET;//ターゲット選択状態へ移行させる
	}
	
	public override void stop_Attack()
	{
		resetActionData();
		ai_status = STATUS_IDLE;
	}

	public override void do_INIT () {
		aiAnimation.setMoveAction(AIAnimation_Enemy.ANIMATION_SIDE_MOVE);//移動開始時のアニメーションに切り替え
		
		if(isReverse) {
			curWayPoint = Find(enemyWayPointID, 0);
		}else{
			curWayPoint = FindEnd(enemyWayPointID);
		}
		
		setWaypoint(false);
		
		isLookTarget = false;
		isContinuedLook = false;
		//ターゲットを捜す
		checkTarget();
		
		// Look-at is switched on here and the flag set, so do_WAIT_ATTACK only turns it on again
		// after a reload has turned it off.
		aiAnimation.SetLookAtTarget (true); // ほかのAIの処理もあるから、ここで設定しとく。
		isAnimatorLookAt = true;
		
		ai_status = STATUS_FORWARD;
		
	}
	
	/// <summary>
	/// Only sets the direction flag once; the actual movement is done in Update.
	/// </summary>
	public override void do_FORWARD (){
		if(!isInitDirection) {
			isInitDirection = true;//移動方向を決めているかのフラグ
		}
		
	}

	/// <summary>
	/// 攻撃ターゲット候補を人質にするかのチェック
	/// </summary>
	public override void do_SELECT_TARGET (){
		// The chance is the configured percent times the wave weight, capped at 100. With 30 and
		// weight 2 it is 60, so Range(0, 100) values 0 to 59 pick the hostage (60%); with weight 5
		// the cap of 100 makes it certain.
		attackHostage = (UnityEngine.Random.Range(0, 100) < Mathf.Min(100.0f, (temp_data[ITEM_ID_ATTACK_HOSTAGE] * waveAttackHostageWeight)));
		if(attackHostage) {
			if(Debug.isDebugBuild) Debug.LogWarning("do_SELECT_TARGET attackHostage!!!");
		}
		//親の処理を実行
		base.do_SELECT_TARGET ();
		
	}
	
	/// <summary>
	/// 攻撃までの待ち状態
	/// </summary>
	public override void do_WAIT_ATTACK (){
		
		// The wait time in seconds builds up frame by frame; once it is reached the action data is
		// reset and the attack starts.
		if(action_totaltime < temp_data[ITEM_ID_ATTACK_WAIT_TIME]) {
			action_totaltime = action_totaltime + Time.deltaTime;
			// 攻撃するまでターゲットの方を見る。
			if(!isAnimatorLookAt) {
				//ターゲットを捜す
				checkTarget();
				isAnimatorLookAt = true;
				aiAnimation.SetLookAtTarget (true); // ほかのAIの処理もあるから、ここで設定しとく。
			}
		}else{
			resetActionData();
			ai_status = STATUS_ATTACK;//攻撃状態へ移行
		}
	}
	
	/// <summary>
	/// 攻撃中の状態
	/// </summary>
	public override void do_ATTACK (){
		// Each round lasts ATTACK_PERIOD seconds, and in it the AI_Attack_Action entries play in
		// order. When the time runs out, attackCount grows; after ATTACK_COUNT rounds the loop
		// branch below runs.
		if(attackCount < temp_data[ITEM_ID_ATTACK_COUNT]) {//指定回数Outしてないか
			if(action_totaltime < temp_data[ITEM_ID_ATTACK_PERIOD]) {//時間経過してないか
				action_time = action_time + Time.deltaTime;
				action_totaltime = action_totaltime + Time.deltaTime;
				
				//アニメーションを実行
				if(action_index < AI_Attack_Action.length) {//設定されている回数分アニメーションを行う
					switch(action_status) {
						case 0://開始処理
											
							//実行するアニメーションデータの取得
							tempArray = ((UnityScript.Lang.Array)AI_Attack_Action[action_index]);
							// Entry layout: [0] animation id, [1] seconds into the step before
							// firing or shell ejection, [2] hit-point index or load kind, [3] hit
							// chance, [4] step length in seconds, or 0 to wait for the animation
							// to end.
							temp_attack_action = (float[])tempArray.ToBuiltin(typeof(float));
							
							aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));//攻撃アニメーションの実行
							last_action = (int)temp_attack_action[0];//最後に実行したアクションを保存しておく
							action_status++;//開始はここでOUT
							
							//ターゲットを捜す
							checkTarget();//攻撃中にもターゲットの方を見る。
							aiAnimation.setTarget(target);
							aiAnimation.addBullet();
							aiAnimation.readyFire();
						break;
						case 1://攻撃処理
							if(temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_ATTACK) {//攻撃
								// attackHandler makes each step fire once at most, the first frame
								// action_time reaches [1].
								if(!attackHandler && action_time >= temp_attack_action[1]) {
									attackHandler = true;
									aiAnimation.fireLight();
									//命中するかの判定
									if(temp_attack_action[3] > 0 && (UnityEngine.Random.Range(0f, 1f) < temp_attack_action[3])) {//外れの確率まで含める
										//ダメージを与える
										applyDamage(hpScript.getWeaponDamage());//武器ダメージを与える
									}else{
										applyStageHitPoint((int)temp_attack_action[2]);//ターゲットに当たったかのチェック
									}
								}
							}else if(temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_LOAD) {//アクション
								if(!attackHandler && action_time >= temp_attack_action[1]) {
									// In a load step, only kind 5 ejects a shell; other kinds do
									// nothing.
									if(temp_attack_action[2] == 5) {//ショットガンのタマ出し
										attackHandler = true;
										aiAnimation.outShell();
									}
								}
							}
							
							// A positive [4] ends the step after that many seconds; otherwise the
							// step ends when the animation stops playing.
							if(temp_attack_action[4] > 0) {
								if(action_time >= temp_attack_action[4]) {
									action_index++;
									action_status = 0;
									action_time = 0;
									attackHandler = false;
								}
							}else{
								if(!aiAnimation.isPlaying()) {
									action_index++;
									action_status = 0;
									action_time = 0;
									attackHandler = false;
								}
							}
						break;
					}
				}
			}else{
				attackHandler = false;
				resetActionData();
				attackCount++;
			}
		}else{
			// Because of the pre-increment, with LOOP_COUNT 3 the first two loops reload and the
			// third goes straight back to target selection.
			if(++attack_loop_count < temp_data[ITEM_ID_ATTACK_LOOP_COUNT]) {
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
				ai_status = STATUS_RELOAD;
				// Look-at is dropped for the reload, and the flag is cleared so the next wait
				// turns it back on.
				aiAnimation.SetLookAtTarget (false);
				isAnimatorLookAt = false;
				resetALL();
				aiAnimation.addBullet();
			}else{
				resetActionData();
				ai_status = STATUS_SELECT_TARGET;//ターゲット選択状態へ移行
			}		
		}
	}
	
	public override void do_RELOAD () {
		// The status stays at reload until the reload animation has finished.
		if(!aiAnimation.isPlaying()) {//リロードアニメーションが終わったら
			ai_status = STATUS_SELECT_TARGET;//ターゲット選択状態へ移行
		}
	}
}
