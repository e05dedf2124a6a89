/*
 * Runs an enemy's per-frame state machine on Old_EnemyAI_Base1. In order, it plays a start
 * animation, moves forward until doMove reports arrival, and faces the target while stepping
 * through a timed list of wait animations. It then plays a fixed number of attack rounds, each
 * lasting ATTACK_PERIOD seconds, and moves back. temp_data, built in Start and indexed by the
 * ITEM_ID constants, is read every frame, so Start comes first. One cursor of four action_ fields
 * serves every sequence and is cleared by resetActionData between phases. updateFlashStatus
 * suspends waiting or attacking during a flash and resumes the saved state and animation after it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Old_EnemyAI_Forward1 : Old_EnemyAI_Base1
{
	/// <summary>
	/// Indices into temp_data for start animation, speeds, wait time, attack period and round
	/// count.
	/// </summary>
	public static int ITEM_ID_START_ACTION = 0;
	public static int ITEM_ID_FORWARD_ACTION = 1;
	public static int ITEM_ID_FORWARD_SPEED = 2;
	public static int ITEM_ID_ATTACK_WAIT_TIME = 3;
	public static int ITEM_ID_ATTACK_PERIOD = 4;
	public static int ITEM_ID_ATTACK_COUNT = 5;
	public static int ITEM_ID_BACKWARD_ACTION = 6;
	public static int ITEM_ID_BACKWARD_SPEED = 7;
	
	/// <summary>
	/// ai_status codes; flow runs INIT to RUNAWAY in numeric order, and FLASH is set only by
	/// updateFlashStatus.
	/// </summary>
	private static int AI_STATUS_INIT = 0;
	private static int AI_STATUS_FORWARD = 1;
	private static int AI_STATUS_WAIT_ATTACK = 2;
	private static int AI_STATUS_ATTACK = 3;
	private static int AI_STATUS_BACKWARD = 4;
	private static int AI_STATUS_RUNAWAY = 5;
	
	private static int AI_STATUS_FLASH = 6;
	
	
	/// <summary>
	/// Cursor shared by the wait and attack sequences: row index, row phase (0 start, 1 playing),
	/// row time and phase time.
	/// </summary>
	private int action_index = 0;	
	private int action_status = 0;
	private float action_time = 0f;
	private float action_totaltime = 0f;
	
	/// <summary>
	/// True from an attack row's trigger time until that row, round or attack ends.
	/// </summary>
	private bool attackHandler = false;
	private float attackTime = 0.5f;
	
	private int ai_status = AI_STATUS_INIT;
	/// <summary>
	/// Rounds completed so far; it also grows when a flash cuts a round short.
	/// </summary>
	private int attackCount = 0;
	
	private bool isInitDirection = false;
	
	
	
	
	//--------------------------------------
	// INIT
	//--------------------------------------
	public override void Start () {
		base.Start();		
		temp_data = AI_Data.ToBuiltin(typeof(float)) as float[];
		
		// A negative y is replaced by 1; for example, y = -0.5 becomes 1.
		if(this.transform.position.y<0){
			Vector3 pos = this.transform.position;
			pos.y = 1;
			this.transform.position = pos;
			
		}
				
	}		
	//---------------------------------------
	// reset action data
	//---------------------------------------
	public override void resetActionData(){
		
		// Clears the cursor only; round count and attackHandler survive.
		action_index = 0;	
		action_status = 0;
		action_time = 0f;
		action_totaltime = 0f;
	}
	
	//--------------------------------------
	// main update
	//--------------------------------------
	public override void Update () {
		// While paused, no timer or state moves.
		if(isPaused) return;
		
		// The flash update runs first, so FLASH can be entered this same frame.
		if(isFlashed)
			updateFlashStatus();	
		int i=0;
		// Runs once, then hands over to forward movement.
		if ( ai_status == AI_STATUS_INIT){
			aiAnimation.Play( aiAnimation.getState((int)temp_data[ITEM_ID_START_ACTION]) );		
			ai_status = AI_STATUS_FORWARD;	
			
			PickNextWaypoint( true );
						
		}else if( ai_status == AI_STATUS_FORWARD ){
			
			// doMove returning true marks arrival, which locks the facing and starts waiting at
			// row 0.
			if( doMove(temp_data[ITEM_ID_FORWARD_SPEED]) ){			
				ai_status = AI_STATUS_WAIT_ATTACK;
				aiAnimation.fixDirection( true );
				
				resetActionData();
			}						
			if(!isInitDirection) isInitDirection = true;
			
		}else if( ai_status == AI_STATUS_WAIT_ATTACK){
			
			RotateTowards(target.position);
			
			// The total wait is bounded by ATTACK_WAIT_TIME, not by the number of rows; leftover
			// time holds the last clip.
			if(action_totaltime < temp_data[ITEM_ID_ATTACK_WAIT_TIME]){
				
				action_time += Time.deltaTime;
				action_totaltime += Time.deltaTime;
			
				if(action_index < AI_Attack_Wait_Action.length){
		
					switch(action_status){
						case 0:
								
							i = 0;
							// Row layout after conversion: 0 is the animation id, 1 the fade time,
							// 2 the third int argument.
							foreach(object item in (IEnumerable)AI_Attack_Wait_Action[action_index])
								tempArray[i++] = item;
							
							temp_wait_action = tempArray.ToBuiltin(typeof(float)) as float[];
							
							// A non-positive fade is passed as 0.
							if(temp_wait_action[1]>0)
								aiAnimation.CrossFade( aiAnimation.getState((int)temp_wait_action[0]), temp_wait_action[1], (int)temp_wait_action[2] );
							else
								aiAnimation.CrossFade( aiAnimation.getState((int)temp_wait_action[0]),0, (int)temp_wait_action[2] );
								
											
							action_status++;	
							// Row time is seeded from the animation's own time.
							action_time = aiAnimation.GetActionTime(); 
						break;
						
						case 1:
							
							// A row ends once its time reaches the clip length.
							if( action_time >= aiAnimation.getLength((int)temp_wait_action[0])){
								
								action_index++;
								action_status = 0;
								action_time = 0f;
							}
						break;
					}
				}
			}else{
				
				// The wait ends and attacking starts with the round count kept.
				resetActionData();
				ai_status = AI_STATUS_ATTACK;
			}			
			
		}else if( ai_status == AI_STATUS_ATTACK){
			
			// With ATTACK_COUNT 2, rounds 0 and 1 play, then the enemy moves back.
			if(attackCount < temp_data[ITEM_ID_ATTACK_COUNT]){
			
					// A round ends after ATTACK_PERIOD seconds, even if rows remain.
					if(action_totaltime < temp_data[ITEM_ID_ATTACK_PERIOD]){
				
					action_time += Time.deltaTime;
					action_totaltime += Time.deltaTime;
				
					if(action_index<AI_Attack_Action.length){
						
						switch(action_status){
							case 0:
									
								i = 0;
								foreach(object item in (IEnumerable)AI_Attack_Action[action_index])
									tempArray[i++] = item;
								
								temp_attack_action = tempArray.ToBuiltin(typeof(float)) as float[];
								
								
								// Long clips, meaning a length of at least the period, and repeats
								// of the previous row's clip use the queued PlayNow form; others
								// use a plain crossfade.
								if(aiAnimation.getLength((int)temp_attack_action[0]) >= temp_data[ITEM_ID_ATTACK_PERIOD] || ( action_index>0 && last_action==temp_attack_action[0] ) ) 
									aiAnimation.CrossFadeQueued( aiAnimation.getState((int)temp_attack_action[0]), temp_attack_action[1], QueueMode.PlayNow, (int)temp_attack_action[2] );
								else
			                                aiAnimation.CrossFade( aiAnimation.getState((int)temp_attack_action[0]), temp_attack_action[1],  (int)temp_attack_action[2] );
								
								
								action_time = aiAnimation.GetActionTime();
								last_action = (int)temp_attack_action[0];
								
								action_status++;
								
							break;
							
							case 1:
								// Only the attack animation uses entry 3 as the moment
								// attackHandler turns on.
								if( temp_attack_action[0] == Old_AIAnimation_Forward.ANIMATION_ATTACK){
																		
									if(!attackHandler && action_time >= temp_attack_action[3] ){
										attackHandler = true;										
									}
									
									
									if( action_time >= aiAnimation.getLength((int)temp_attack_action[0]) ){
										action_index++;
										action_status = 0;
										action_time = 0;
										attackHandler = false;
									}
									
								}else if( action_time >= aiAnimation.getLength((int)temp_attack_action[0]) ){
									
									action_index++;
									action_status = 0;
									action_time = 0;
									attackHandler = false;
								}
							break;
						}
					}					
				}else{
										
					// The round is done, so the next one starts from its first row.
					attackHandler = false;
					resetActionData();
					attackCount++;
				}
			}else{
				
				// Once all rounds are done, the facing is unlocked and a waypoint is picked with
				// false.
				ai_status = AI_STATUS_BACKWARD;
				
				aiAnimation.fixDirection( false );
							
				PickNextWaypoint( false );
			}
			
		}else if( ai_status == AI_STATUS_BACKWARD ){
			
			// After the backward move, RUNAWAY has no per-frame work.
			if( doMove(temp_data[ITEM_ID_BACKWARD_SPEED]) ){				
				ai_status = AI_STATUS_RUNAWAY;
			}
				
			
		}else if( ai_status == AI_STATUS_RUNAWAY ){
			
			
		
		}else if( ai_status == AI_STATUS_FLASH ){
			
			// If the flashed clip is still playing with flashTime below 1, the animation fades to
			// the resume action.
			if(aiAnimation.getCurrentAction() == aiAnimation.getFlashedAction() && flashTime < 1f) //playing flashed action
				aiAnimation.CrossFade( aiAnimation.getState(aiAnimation.getFlashResumeAction()) );//resume to normal
		}
	}
	
	public override void setFlashTime(float time) {
		base.setFlashTime(time);
		
	}
	
	public override void updateFlashStatus(){
		
		base.updateFlashStatus();
				
		if(isFlashed){
			
			// The save happens only while preStatus is -1, and only from waiting or attacking; an
			// attacking enemy loses its current round.
			if(preStatus == -1)
			if(ai_status == AI_STATUS_WAIT_ATTACK || ai_status == AI_STATUS_ATTACK){
				
				if(preStatus == -1) preStatus = ai_status;
				if(preAction == -1) preAction = aiAnimation.getCurrentAction();
				
				if( ai_status == AI_STATUS_ATTACK){
										
					attackHandler = false;
					resetActionData();
					attackCount++;
				}
				
				ai_status = AI_STATUS_FLASH;
	
			}
			
			// Consuming isFlashedReset plays the flashed clip once.
			if(preStatus!=-1 && isFlashedReset){		
				isFlashedReset = false;
				aiAnimation.CrossFade( aiAnimation.getState(aiAnimation.getFlashedAction()) );
			}
			
			
		}else{
			
			// Restores the saved status and animation after the flash.
			if(preStatus!=-1) ai_status = preStatus;
			if(preAction!=-1) aiAnimation.CrossFade( aiAnimation.getState(preAction) );
			
		}
	}
	
	
	//--------------------------
	// stop attack
	//--------------------------
	public override bool Stop(){
		
		// Sends the enemy back to the start of waiting with its step data reset; progress through
		// rounds is kept.
		if(ai_status == AI_STATUS_WAIT_ATTACK || ai_status == AI_STATUS_ATTACK){
			ai_status = AI_STATUS_WAIT_ATTACK;
			resetActionData();
			attackHandler = false;
			return true;
		}
		
		// False means no fight phase was active, so nothing changed.
		return false;
	}
}
