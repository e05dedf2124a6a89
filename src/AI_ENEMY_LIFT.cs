/*
 * An enemy that rides a lift up to a firing spot, shoots for a set number of rounds, then either
 * sinks back down to take cover or leaves the area. Control moves between the do_ handlers through
 * ai_status. INIT leads to FORWARD, where the lift rises. Arrival goes to SELECT_POSTURE or
 * SELECT_TARGET, then WAIT_ATTACK and ATTACK. ATTACK ends in WITHDRAW, or in DODGE followed by
 * RELOAD and back to FORWARD or SELECT_TARGET. Tuning values are read from temp_data at the
 * ITEM_ID_ indexes. GetUpMove and GetDownMove share moveCnt and savePos, so one lift move should
 * finish before the next one starts.
 */
using UnityEngine;
using System;

[Serializable]
public class AI_ENEMY_LIFT : AI_ENEMY_BASE
{	
	/// <summary>
	/// Indexes into temp_data. LIFT_SPEED is the vertical lift speed in units per second, used by
	/// both GetUpMove and GetDownMove.
	/// </summary>
	[NonSerialized]
	public static int ITEM_ID_LIFT_SPEED = 0;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_WAIT_TIME = 1;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_PERIOD = 2;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_COUNT = 3;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_LOOP_COUNT = 4;

	/// <summary>
	/// The hostage value is a percent chance, multiplied by waveAttackHostageWeight and capped at
	/// 100 in do_SELECT_TARGET.
	/// </summary>
	[NonSerialized]
	public static int ITEM_ID_ATTACK_HOSTAGE = 5;

	//リフトに乗って上下する敵

	private float moveCnt;//動作カウンタ

	/// <summary>
	/// Horizontal start point of the current lift move. The x and z lerps run from here, and it is
	/// recaptured whenever moveCnt is back at 0.
	/// </summary>
	private Vector3 savePos;

	/// <summary>
	/// Set only in do_ATTACK, and only when the next waypoint is a dodge point. Nothing in this
	/// class clears it, so once set, every later DODGE and RELOAD pass takes the lift-down path.
	/// </summary>
	private bool isDodge;

	/// <summary>
	/// Decided once in do_INIT and kept for every later aim, including the ones after a reload.
	/// </summary>
	private bool isKneel;


	//シーン開始
	public override void Start ()
	{	

		//シーンの初期化

		base.Start();
		
		//初期位置を記憶

		savePos = transform.position;

		//天井にいると邪魔なので捜索判定が高い場所のCCは消す

		CharacterController cc = gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
		// Destroy takes effect after the current frame. The lift moves below set
		// transform.position directly, so they don't rely on this component.
		if(cc)Destroy(cc);
	}
	
	//更新
	public override void Update ()
	{
		base.Update();
	}
	
	//行動準備
	public override void do_INIT()
	{

		//行動アニメ設定

		aiAnimation.setMoveAction( AIAnimation_Enemy.ANIMATION_LIFT_MOVE );

		//初期ウェイポイント選出

		PickNextWaypoint(false);

		//アニメスピード変更

		aiAnimation.SetSpeed ( 2f );

		//行動はしゃがみをチェック

		if( (curWayPoint.flags_Restrict_Action & 1) != 1 && UnityEngine.Random.Range(0,2) == 1 ){
			// Random.Range(0,2) with ints returns 0 or 1, so this is an even chance of kneeling.
			// If bit 1 of the waypoint's flags_Restrict_Action is set, the enemy always stands.
			isKneel = true;
		}

		//行動計画
		ai_status = STATUS_FORWARD;
	}

	//行動開始までの待ち
	public override void do_ENTER()
	{
	}

	//移動行動
	public override void do_FORWARD()
	{
		// GetUpMove returns true only on the frame the lift reaches the target height. Until then
		// the status stays FORWARD and this call repeats every frame.
		if( GetUpMove(temp_data[ITEM_ID_LIFT_SPEED]) ){

			//到着

			//行動計画

			//射撃行動
			if(isKneel){
				//しゃがんで目標選択
				ai_status = STATUS_SELECT_POSTURE;
				// The kneel animation must finish before aiming; do_SELECT_POSTURE waits for it.
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_ATTACK_POSTURE));
			}
			else{
				//目標選択
				ai_status = STATUS_SELECT_TARGET;
				// The ride used animation speed 2; a standing shooter drops it to 0 before aiming.
				aiAnimation.SetSpeed ( 0f );
			}
			//射線を通常
			aiAnimation.fixDirection(true);

			//アクションデータリセット

			resetActionData();
		}

		if( !isInitDirection )isInitDirection = true;
	}

	//行動開始する前の確認
	public override void do_SELECT_POSTURE()
	{
		if( !aiAnimation.isPlaying () ){
			ai_status = STATUS_SELECT_TARGET;
		}
	}

	//目標を選択して構える
	public override void do_SELECT_TARGET()
	{
		//人質攻撃チェック
		attackHostage = UnityEngine.Random.Range( 0 , 100 ) < Mathf.Min(100,temp_data[ITEM_ID_ATTACK_HOSTAGE]*waveAttackHostageWeight);

		// The integer roll gives 0 to 99. With a setting of 20 and a weight of 1.5, the threshold
		// is 30, so rolls 0 to 29 succeed, a 30% chance. The roll is made before the base
		// selection runs.
		base.do_SELECT_TARGET();
	}

	//攻撃準備
	public override void do_WAIT_ATTACK()
	{
		checkTarget();
		RotateTowards(target.position);

		// The wait phase lasts ATTACK_WAIT_TIME seconds of action_totaltime. Meanwhile it steps
		// through AI_Attack_Wait_Action, and the rest of the list is cut off when time runs out.
		if( action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME] ){
			//終了
			resetActionData();
			ai_status = STATUS_ATTACK;
		}
		else{	
			//経過計算
			action_time += Time.deltaTime;
			action_totaltime += Time.deltaTime;
			
			//一連のアクション
			
			if( action_index < AI_Attack_Wait_Action.length ){
				// Each entry takes two phases: case 0 starts its animation and case 1 waits for it
				// to stop. An entry whose first value is -1 is skipped without playing.
				switch( action_status ){
				case 0:
					//行動
					tempArray = AI_Attack_Wait_Action[action_index] as UnityScript.Lang.Array;
					temp_wait_action = (float[])tempArray.ToBuiltin(typeof(float));
						
					if( temp_wait_action[0] != -1 ){
						//種類変更
						aiAnimation.Play(aiAnimation.getState((int)temp_wait_action[0]));
						action_status++;
					}
					else{
						//スキップ
						action_index++;
						action_status = 0;
						action_time = 0;
					}
					break;
				case 1:
					//待機
					if( !aiAnimation.isPlaying() ){
						//次の行動
						action_index++;
						action_status = 0;
						action_time = 0;
					}
					break;
				}
			}
		}
	}
	
	//攻撃
	public override void do_ATTACK()
	{
		checkTarget();
		RotateTowards(target.position);

		// One attack period runs for ATTACK_PERIOD seconds, then the action list restarts and
		// attackCount rises. With a count of 3 and a period of 2, that is about 6 seconds of
		// attacking before the round ends.
		if( attackCount < temp_data[ITEM_ID_ATTACK_COUNT] ){
			if( action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD] ){
				//終了
				attackHandler = false;
				resetActionData();
				attackCount++;
			}
			else{	
				//経過計算
				action_time += Time.deltaTime;
				action_totaltime += Time.deltaTime;
				
				//一連のアクション
				
				if( action_index < AI_Attack_Action.length ){
					switch( action_status ){
					case 0:
						//行動
						tempArray = AI_Attack_Action[action_index] as UnityScript.Lang.Array;
						// Entry fields by use: [0] is the animation id, [1] the step time at which
						// the shot or load happens, [2] the stage hit value or load kind, [3] the
						// chance of direct damage, and [4] the step length.
						temp_attack_action = (float[])tempArray.ToBuiltin(typeof(float));
						
						//種類変更
						aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
						last_action = (int)temp_attack_action[0];
						action_status++;
						
						//標的セット
						checkTarget();
						aiAnimation.setTarget(target);
						aiAnimation.readyFire();

						break;
					case 1:
						//発射
						if( temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_ATTACK && !attackHandler && action_time >= temp_attack_action[1] ){
							//射撃音
							attackHandler = true;
							aiAnimation.fireLight();
							
							//データセット
							if( temp_attack_action[3] > 0 && UnityEngine.Random.Range(0f,1f) < temp_attack_action[3] ){
								// With [3] at 0.25, a roll below 0.25 deals the weapon's damage,
								// about a quarter of the time. Otherwise the shot applies the
								// stage hit value from [2].
								applyDamage(hpScript.getWeaponDamage());
							}
							else{
								applyStageHitPoint((int)temp_attack_action[2]);
							}
						}
						else if( temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_LOAD && !attackHandler && action_time >= temp_attack_action[1] ){
							attackHandler = true;
							if( temp_attack_action[2] == 5 ){
								//射撃音
								aiAnimation.outShell();
							}
						}
						else if( (temp_attack_action[4] <= 0)?!aiAnimation.isPlaying():(action_time >= temp_attack_action[4]) ){
							//次の行動
							action_index++;
							// A step ends after [4] seconds, or, when [4] is 0 or less, once the
							// animation stops. Clearing attackHandler lets the next step fire.
							action_status = 0;
							action_time = 0;
							attackHandler = false;
						}
						break;
					}
				}
			}
		}
		else{
			
			//次の行動
			if( (attack_loop_count += 1) >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT] ){
				
				//移動アニメに変更
				
				ai_status = STATUS_WITHDRAW;
				// attack_loop_count counts finished rounds. With ATTACK_LOOP_COUNT at 2 and a
				// count starting from 0, the first round ends in DODGE and the second in WITHDRAW.
				aiAnimation.fixDirection(false);
				
				//EIDを確認して次の部屋へ
				curWayPoint = Find(enemyWayPointID,0);
				
				// The withdraw target is step 0 of this enemy's route.
				setWaypoint(false);

				//アニメスピード変更
				
				aiAnimation.SetSpeed ( 2f );
			}
			else{
				// A pointID of 0 is treated as no next waypoint, which leaves isDodge unchanged.
				EnemyWayPoint nextPoint=FindNext(enemyWayPointID,enemyWayPointStepID);
				
				//最後なら回避にGotoする
				if( nextPoint.pointID != 0 && nextPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_DODGE ){
					curWayPoint = nextPoint;
					setWaypoint(false);
					
					//アニメスピード変更
					
					aiAnimation.SetSpeed ( 2f );

					// The status becomes DODGE either way. Without a dodge point, do_DODGE just
					// reloads in place.
					isDodge = true;
				}
				ai_status = STATUS_DODGE;
				resetALL();
			}
		}
	}

	//回避行動
	public override void do_DODGE()
	{
		// With isDodge set, the lift first lowers to the dodge waypoint. It then retargets toward
		// the waypoint found in the reverse direction, which the next FORWARD rises to.
		if( isDodge ){	
			//リフトが降りて来て身を隠す

			if( GetDownMove(temp_data[ITEM_ID_LIFT_SPEED]) ){
				//到着

				//回避行動用の起点を選ぶ
				aiAnimation.fixDirection(false);
				
				//EIDを確認して次の部屋へ
				curWayPoint = FindNext(enemyWayPointID,enemyWayPointStepID,!isReverse);
				
				// The new target is stored before reloading, so the rise after RELOAD heads there.
				setWaypoint(true);
				
				//構えを戻す

				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_ATTACK_POSTURE));

				//リロード
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
				
				//行動計画
				ai_status = STATUS_RELOAD;
				aiAnimation.addBullet();
			}
		}
		else{
			//身を隠す
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_ATTACK_POSTURE));

			//リロード
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
			
			//行動計画
			ai_status = STATUS_RELOAD;
			aiAnimation.addBullet();

		}

	}

	//物資補給行動
	public override void do_SUPPLY()
	{
	}
	
	//リロード
	public override void do_RELOAD()
	{
		// Both branches wait for the reload animation to stop before changing status.
		if( !aiAnimation.isPlaying () ){

			if( isDodge ){
				//目標に向いていないので高速回転
				aiAnimation.SetSpeed( 2f );
				
				//行動計画
				ai_status = STATUS_FORWARD;
			}
			else{
				//目標選択
				
				ai_status = STATUS_SELECT_TARGET;

				//アニメスピード変更
				
				if( isKneel ){
					//目標選択
					aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_ATTACK_POSTURE));
				}
				else{
					aiAnimation.SetSpeed ( 0f );
				}
			}
		}
	}
	
	//撤退行動
	public override void do_WITHDRAW()
	{
		// Lowers to the step-0 waypoint set in do_ATTACK, then hands over to RUNAWAY.
		if( GetDownMove(temp_data[ITEM_ID_LIFT_SPEED]) ){
			//到着
			
			//行動計画
			ai_status = STATUS_RUNAWAY;
		}
	}
	
	//リフトを上に移動（ＮＯＲＭＡＬ）
	public override bool GetUpMove(float speed)
	{	
		// Height rises at speed per second and is clamped at the target. X and z lerp from savePos
		// with moveCnt as t, and moveCnt counts seconds, so horizontal travel takes about one
		// second whatever the speed. For example, at speed 3 a 6-unit climb takes 2 seconds, with
		// x and z arriving after 1. If the lift already starts at or above the target, it snaps
		// there and returns true on the first call.
		bool isComplete=false;
		Vector3 pos;

		//突き上げていく(除外調整を設ける場合は④も無くす)
		if( transform.position.y < target_waypointPosition.y ){
			
			//上昇させる ①
			pos = transform.position;
			pos.y += speed * Time.deltaTime;
			transform.position = pos;
			
			//突き抜けてしまった場合は③で止める
			if( transform.position.y >= target_waypointPosition.y ){
				//強制調整 ③
				pos = transform.position;
				pos.y = target_waypointPosition.y;
				transform.position = pos;
			}
		}
		
		//座標移動を保存しておく
		if( moveCnt == 0 ){
			// Captured after the first vertical step of a move.
			savePos = transform.position;
		}
		
		//X移動 ④
		pos = transform.position;
		pos.x=Mathf.Lerp(savePos.x,target_waypointPosition.x,moveCnt);
		transform.position = pos;
		
		//Z移動 ④
		pos = transform.position;
		pos.z=Mathf.Lerp(savePos.z,target_waypointPosition.z,moveCnt);
		transform.position = pos;
		
		moveCnt += Time.deltaTime;

		//目標に着いたら
		if( transform.position.y >= target_waypointPosition.y ){ 
		
			// Resetting here makes the next move recapture savePos.
			moveCnt=0;
		
			//調整
			transform.position=target_waypointPosition;
		
			//完了
			isComplete=true;
		} 

		return isComplete;
	}
	
	//リフトを下に移動（ＮＯＲＭＡＬ）時に用いる
	public override bool GetDownMove(float speed)
	{	
		// Mirror of GetUpMove for descending: height falls at speed per second, is clamped at the
		// target, and x and z lerp over about one second.
		bool isComplete=false;
		Vector3 pos;
		
		//下げていく(除外調整を設ける場合は④も無くす)
		if( transform.position.y > target_waypointPosition.y ){
			
			//下降させる ①
			pos = transform.position;
			pos.y -= speed * Time.deltaTime;
			transform.position = pos;
		
			//突き抜けてしまった場合は③で止める
			if( transform.position.y <= target_waypointPosition.y ){
				//強制調整 ③
				pos = transform.position;
				pos.y = target_waypointPosition.y;
				transform.position = pos;
			}
		}
		
		//座標移動を保存しておく
		if( moveCnt == 0 ){
			savePos = transform.position;
		}
		
		//X移動 ④
		pos = transform.position;
		pos.x=Mathf.Lerp(savePos.x,target_waypointPosition.x,moveCnt);
		transform.position = pos;
		
		//Z移動 ④
		pos = transform.position;
		pos.z=Mathf.Lerp(savePos.z,target_waypointPosition.z,moveCnt);
		transform.position = pos;
		
		moveCnt += Time.deltaTime;
		
		//目標に着いたら
		if( transform.position.y <= target_waypointPosition.y ){ 
			
			moveCnt=0;
			
			//調整
			transform.position=target_waypointPosition;
			
			//完了
			isComplete=true;
		} 
		
		return isComplete;
	}
	
	//攻撃停止
    public override bool Stop()
    {
        // Only acts during WAIT_ATTACK or ATTACK. It falls back to WAIT_ATTACK with the timers
        // cleared, so the full wait runs again, and returns whether it stopped anything.
        if(ai_status == STATUS_WAIT_ATTACK || ai_status== STATUS_ATTACK){
        	ai_status = STATUS_WAIT_ATTACK;
        	resetActionData();
        	attackHandler = false;
        	return true;
        }
        return false;
    }

}
