/*
 * A walking enemy that follows a waypoint route and stops to shoot. After each attack round, the
 * next waypoint's flag_Dodge_Setting decides whether it reloads in place, hides, or moves to a
 * defence point. After ATTACK_LOOP_COUNT rounds it withdraws toward the last turn point. A turn
 * point is a pass-through target: arriving there picks another waypoint instead of stopping, and
 * its step ID is kept in returnPoint. movingStauts carries the last waypoint's dodge setting from
 * do_FORWARD into goNext, where it is passed to FindNext.
 */
using UnityEngine;
using System;

[Serializable]
public class AI_ENEMY_MOVING : AI_ENEMY_BASE
{
	/// <summary>
	/// LEFT is 1 and RIGHT is 2, so LEFT plus getDirection() selects one of them for dynamic
	/// enemies.
	/// </summary>
	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED_LEFT = 1;

	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED_RIGHT = 2;

	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED = 3;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_WAIT_TIME = 4;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_PERIOD = 5;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_COUNT = 6;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_LOOP_COUNT = 7;

	[NonSerialized]
	public static int ITEM_ID_DODGE_TIME = 8;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_HOSTAGE = 9;

	/// <summary>
	/// Percent chance, rolled in do_INIT, of using the crawling move animation.
	/// </summary>
	[NonSerialized]
	public static int ITEM_ID_FORWARD_ACTION_PROBABILITY = 0;

	//表で行動を徘徊するもの

	private bool isDodge;

	/// <summary>
	/// do_DODGE first walks to the waypoint with this false, then waits in cover with it true.
	/// do_RELOAD clears it when leaving cover.
	/// </summary>
	private bool isHiding;

	/// <summary>
	/// Once setPosture picks the kneel, it is not rolled again until goNext clears this on a DODGE
	/// or SHIFT_DEFENCE choice.
	/// </summary>
	private bool isPostureSet;

	/// <summary>
	/// Dodge setting of the last waypoint reached or chosen. goNext passes it to FindNext unless it
	/// is a turn point.
	/// </summary>
	private int movingStauts;//回避先の調整用（移動方向も調整されてしまう可能性有り）

	/// <summary>
	/// Step ID of the last turn point; goNext uses it as the withdraw target. Values above 0 also
	/// turn on doMove's second argument.
	/// </summary>
	private int returnPoint;

	//シーン開始
	public override void Start ()
	{
		//シーンの初期化
		
		base.Start();

		// An enemy placed below 0 on y is moved up to y = 1.
		if( transform.position.y < 0 ){
			Vector3 pos = transform.position;
			pos.y = 1;
			transform.position = pos;
		}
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

		if( UnityEngine.Random.Range(0,100) < temp_data[ITEM_ID_FORWARD_ACTION_PROBABILITY] ){
			//匍匐移動が使える
			aiAnimation.setMoveAction( AIAnimation_Enemy.ANIMATION_ROLL_MOVE );
		}
		else{
			//匍匐移動が使えない
			aiAnimation.setMoveAction( AIAnimation_Enemy.ANIMATION_MOVE );
		}
		
		//初期ウェイポイント選出
		
		curWayPoint=FindNext(enemyWayPointID,enemyWayPointStepID,isReverse);
		// The argument is false for a turn point, as the trailing comment says.
		setWaypoint( curWayPoint.flag_Dodge_Setting != EnemyWayPoint.DODGE_SETTING_TURN_POINT );//折返位置経由の場合は角度修正は適応しない
	
		//折返位置がある場合は戻り位置として保持しておく
		if( curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT ){
			returnPoint = enemyWayPointStepID;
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

		if( !isInitDirection )isInitDirection = true;
		
		//動的同士（包囲同士だけでなく敵士も）はアニメが存在しないので方向に合わせた移動速度に依存する
		//徘徊は片方向なのでスピードは共通
		currentSpeedIdx = (isDynamic)?(ITEM_ID_FORWARD_SPEED_LEFT+aiAnimation.getDirection()):ITEM_ID_FORWARD_SPEED;
		
		// For dynamic enemies the speed index is 1 + getDirection(); for example, direction 1
		// reads index 2, the right speed. Others use index 3. doMove returning true means the
		// waypoint was reached.
		if( doMove(temp_data[currentSpeedIdx],returnPoint>0) ){
			//到着
			
			//行動計画
			if( curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT ){
				//折返位置は移動経過目標地点の意味合いようで、同じオブジェクトを再度目標に選択する必要がある
				returnPoint = enemyWayPointStepID;
				// A turn point is not a place to stop: record its step and move straight on to the
				// next waypoint.
				PickNextWaypoint(false);
			}
			else{
				//射線を通常
				aiAnimation.fixDirection(true);
				
				//アクションデータリセット
				resetActionData();
				
				//身を隠した状態からもどってきた（伏せ遷移が正確に判定できないので仕方がないが判定は変わるかも）
				if( isDodge ){
					// Returning from cover switches back to the normal walk animation.
					isDodge=false;
					
					//行動中の間は常に匍匐移動
					aiAnimation.setMoveAction( AIAnimation_Enemy.ANIMATION_MOVE );//匍匐アニメを中断して通常に戻す
				}

				//判定通過する度に撃つ姿勢
				if( !isPostureSet )setPosture();
			}

			// Saved on every arrival, so goNext knows what kind of point the enemy stands on.
			movingStauts = curWayPoint.flag_Dodge_Setting;
		}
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
		
		// Same hostage roll as the lift enemy: percent setting times wave weight, capped at 100.
		base.do_SELECT_TARGET();
	}

	//攻撃準備
	public override void do_WAIT_ATTACK()
	{
		checkTarget();
		RotateTowards(target.position);
		
		// The wait phase works as in the lift enemy: ATTACK_WAIT_TIME seconds while it steps
		// through AI_Attack_Wait_Action.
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
	
	///攻撃
	public override void do_ATTACK()
	{
		checkTarget();
		RotateTowards(target.position);
		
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
						temp_attack_action = (float[])tempArray.ToBuiltin(typeof(float));
						
						//種類変更
						aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
						last_action = (int)temp_attack_action[0];
						action_status++;
						
						//標的セット
						checkTarget();
						aiAnimation.setTarget(target);
						
						//弾数更新
						//射撃用の光には弾数の更新と発射準備を含む
						aiAnimation.addBullet();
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
								// Roll against [3] for direct weapon damage; otherwise the stage
								// hit value from [2] applies.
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
			// After ATTACK_COUNT periods, goNext picks what follows the round.
			goNext();
		}
	}
	
	//危険判定からの身を隠す
	public override void do_DODGE()
	{
		if( !isHiding ){
			//身を隠す

			//ウェイポイントまで歩行

			currentSpeedIdx = (isDynamic)?(ITEM_ID_FORWARD_SPEED_LEFT+aiAnimation.getDirection()):ITEM_ID_FORWARD_SPEED;
			
			// Walks to the dodge waypoint set in goNext, then plays the side-hide animation.
			if( doMove(temp_data[currentSpeedIdx],false) ){
				//到着
				
				aiAnimation.fixDirection(true);

				//匍匐する
				
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_SIDE_HIDE));

				isHiding=true;
			}
		}
		else{		
			//目標の位置を確認
			checkTarget();
			RotateTowards(target.position);
			
			//リロード
			
			if( !aiAnimation.isPlaying () ){
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
				
				//行動計画
				ai_status = STATUS_RELOAD;
				// The action timers are cleared here because do_RELOAD reuses action_time to count
				// the hide wait.
				resetActionData();
				aiAnimation.addBullet();
			}
		}
	}

	//防備陣移動時
	public override void do_SHIFT_DEFENCE()
	{
		//歩行アニメのまま防備陣まで移動

		currentSpeedIdx = (isDynamic)?(ITEM_ID_FORWARD_SPEED_LEFT+aiAnimation.getDirection()):ITEM_ID_FORWARD_SPEED;
		
		// Uses the single-argument doMove overload.
		if( doMove(temp_data[currentSpeedIdx]) ){
			//到着
			
			//行動計画

			//リロード
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
			
			ai_status = STATUS_RELOAD;
			
			aiAnimation.addBullet();
		}

	}
	
	//リロード
	public override void do_RELOAD()
	{
		// The branch follows the current waypoint's dodge setting. For any other value, including
		// a turn point, nothing happens and the status stays RELOAD.
		int curDamageStatus = curWayPoint.flag_Dodge_Setting;
		
		if( curDamageStatus == EnemyWayPoint.DODGE_SETTING_NONE ){
			if( !aiAnimation.isPlaying () ){
				ai_status = STATUS_SELECT_TARGET;
			}
		}
		else if( curDamageStatus == EnemyWayPoint.DODGE_SETTING_DODGE ){
			// After the reload animation, the enemy stays hidden for DODGE_TIME seconds. For
			// example, with 3, it leaves about 3 seconds after the animation stops.
			if( !aiAnimation.isPlaying () ){
				//リロード後にしばらく待機（キャンセル可能部分は入れていないので完全待機）

				action_time += Time.deltaTime;

				//追加時間が0以下で呼吸などが行われる可能性あるので判定
				if( action_time >= temp_data[ITEM_ID_DODGE_TIME] ){
				
					//回避行動用の起点を選ぶ
					aiAnimation.fixDirection(false);
				
					//ルートを変える可能性もあるので改めて選択
					curWayPoint=FindNext(enemyWayPointID,enemyWayPointStepID,!isReverse);
					// The route is picked again in the reverse direction, so the exit from cover
					// may differ from the way in.
					setWaypoint(true);//回避先の為、高速で移動できる進行方向にして良い

					//身を隠す状態からもどす
					aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_HIDE_OVER));

					isHiding=false;
					
					//行動計画
					ai_status = STATUS_FORWARD;
				}
			}
		}
		else if( curDamageStatus == EnemyWayPoint.DODGE_SETTING_SHIFT_DEFENCE ){
			//目標の位置を確認
			checkTarget();
			RotateTowards(target.position);
		
			if( !aiAnimation.isPlaying () ){
				//行動計画
				ai_status = STATUS_SELECT_TARGET;
			}
		}
		
	}
	
	//撤退行動
	public override void do_WITHDRAW()
	{
		//単には戻さない
		
		//歩行アニメのまま戻る

		currentSpeedIdx = (isDynamic)?(ITEM_ID_FORWARD_SPEED_LEFT+aiAnimation.getDirection()):ITEM_ID_FORWARD_SPEED;
		
		// Walks back toward the return point. A turn point that isn't an exit and isn't step 0
		// only chains to the next waypoint; any other arrival ends in RUNAWAY.
		if( doMove(temp_data[currentSpeedIdx],returnPoint>0) ){
			//到着
			
			//ウェイポイントから外れた場合は単に回収へ向かう

			if( curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT//折返地点に戻りたい
			   && !curWayPoint.Exit_Point//脱出ポジションは拠点から消えたいので除外
			   && curWayPoint.stepID != 0//最初は出発位置の可能性があるので再決定しない
			   ){//手前の場合は次のウェイポイントを選び直す
				PickNextWaypoint(false);
			}
			else{
				
				//行動計画
				ai_status = STATUS_RUNAWAY;
			}
		}
	}

	///攻撃中断メソッド
	public override void do_INTERRUPT()
	{
		//一定距離より遠ざかった場合のモーションキャンセル
		
		action_time += Time.deltaTime;
		
		// Waits for the cancelled motion to finish, then resolves the round like a normal ATTACK
		// end.
		if( !aiAnimation.isPlaying() ){
			goNext();
		}
	}

	
	//現在のウェイポイントの数より大きくなって参照できない対策
	public override void goNext()
	{
		//次の行動
		if( (attack_loop_count += 1) >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT] ){
			
			//移動アニメに変更
			
			ai_status = STATUS_WITHDRAW;
			// Final round: leave toward the step FindReturnPointID gives for returnPoint.
			aiAnimation.fixDirection(false);

			//戻り位置は折返位置で固定（ただし、同じ部屋に拠点が存在する場合は隣の拠点へ戻る可能性がある）
			enemyWayPointStepID=FindReturnPointID(returnPoint,isReverse);

			if( Debug.isDebugBuild )Debug.Log( this.name+"goNext() FindReturnPointID stepID="+enemyWayPointStepID );

			curWayPoint = Find(enemyWayPointID,enemyWayPointStepID);
			
			setWaypoint(false);

		}else{
			EnemyWayPoint nextPoint=null;
			
			//次の行動（状態に指示があれば強制）
			
			if( Debug.isDebugBuild )Debug.Log( this.name+"goNext() movingStauts="+movingStauts );
			
			// After a turn point, FindNext is called without a dodge setting.
			if( movingStauts == EnemyWayPoint.DODGE_SETTING_TURN_POINT ){

				//折返位置は判定後の状態を共有させない
				nextPoint=FindNext(enemyWayPointID,enemyWayPointStepID,isReverse,true);
			}
			else{
				nextPoint=FindNext(enemyWayPointID,enemyWayPointStepID,isReverse,true,movingStauts);
			}

			if( Debug.isDebugBuild )Debug.Log( this.name+"goNext() wayPoint.flag_Dodge_Setting="+nextPoint.flag_Dodge_Setting );
			
			int nextStatus = nextPoint.flag_Dodge_Setting;
			
			// A turn point is not a valid result here; it is only logged, in debug builds.
			if( nextStatus == EnemyWayPoint.DODGE_SETTING_TURN_POINT ){
				//折返位置はここで入ってはいけない
				if( Debug.isDebugBuild )Debug.LogError( this.name+"goNext() Error Status" );
			}
			else if( nextStatus == EnemyWayPoint.DODGE_SETTING_NONE ){
				//リロード
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
				
				//行動計画
				ai_status = STATUS_RELOAD;
				// Plain waypoint: reload where it stands, then aim again.
				aiAnimation.addBullet();
			}
			else if( nextStatus == EnemyWayPoint.DODGE_SETTING_DODGE ){
				
				//行動計画
				ai_status = STATUS_DODGE;
				
				//回避行動用の起点を選ぶ
				aiAnimation.fixDirection(false);

				//徘徊をしていた場合は身を隠す動作を取る為の起点を設定し直す
				curWayPoint = nextPoint;
				
				// Hide route: isDodge makes the next FORWARD arrival restore the walk animation.
				setWaypoint(true);
				
				//判定通過する度に撃つ姿勢になる
				isDodge = true;
				
				//撤退から回避後のルートに直行する場合もこちらを通る
				isPostureSet = false;

			}
			else if( nextStatus == EnemyWayPoint.DODGE_SETTING_SHIFT_DEFENCE ){
				
				// Defence route: walk to the defence point, then reload there.
				ai_status = STATUS_SHIFT_DEFENCE;
				
				//回避行動用の起点を選ぶ
				aiAnimation.fixDirection(false);
				
				//徘徊をしていた場合は身を隠す動作を取る為の起点を設定し直す
				curWayPoint = nextPoint;
				
				setWaypoint(true);
				
				//防備陣に戻る場合は戻るまでが前向き
				
				//判定通過する度に撃つ姿勢になる
				isPostureSet = false;
				
			}

			// Recorded for the next goNext call.
			movingStauts = nextPoint.flag_Dodge_Setting;
			
			resetALL();
		}

	}

	//サブメソッド分布
	
	///撃つ姿勢
	public override void setPosture()
	{
		//この行動の中で撃つ姿勢
		
		if( (curWayPoint.flags_Restrict_Action & 1) != 1 && UnityEngine.Random.Range(0,2) == 0 ){
			//移動アニメ設定
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_ATTACK_POSTURE));
			// Even chance of kneeling, unless bit 1 of flags_Restrict_Action forbids it. Once
			// chosen, the posture is kept until goNext clears isPostureSet.
			ai_status = STATUS_SELECT_POSTURE;
			
			isPostureSet=true;
		}
		else{
			// No kneel: aim directly without waiting for a posture animation.
			ai_status = STATUS_SELECT_TARGET;
		}
	}

}
