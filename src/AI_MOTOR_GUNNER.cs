/*
 * Controls the gunner on a motorcycle. It idles while looking at the target until start_Attack,
 * which acts only after the motorcycle has reached its turn point. It then alternates WAIT_ATTACK
 * and ATTACK rounds using timings from temp_data and entries from AI_Attack_Action. On death it
 * notifies its motorcycle through setGunnerDead.
 */
using UnityEngine;


public class AI_MOTOR_GUNNER : AI_ENEMY_BASE {
public static int ITEM_ID_ATTACK_PERIOD = 1;
public static int ITEM_ID_ATTACK_COUNT = 2;
/// <summary>
/// This field is left unassigned, so the wait time is read from index 0.
/// </summary>
public static int ITEM_ID_ATTACK_WAIT_TIME;
public static int ITEM_ID_ATTACK_LOOP_COUNT = 3;
private bool isAnimatorLookAt;
private AI_MOTORCYCLE motorcycleAI;
public  override void Start(){
base.Start();
isAttackableRight = false;
isAttackableLeft = false;
if(transform.position.y < 0){
Vector3 pos = transform.position;
pos.y = 1;
transform.position = pos;
}
}
public override void start_Attack(){
// Before the turn point this call does nothing, and the gunner stays in IDLE.
if(motorcycleAI && motorcycleAI.isReachTurnPoint){
resetActionData();
aiAnimation.Play(aiAnimation.getState(AIAnimation_Motorcycle.ANIMATION_WAIT_ATTACK));
ai_status = STATUS_WAIT_ATTACK;
}
}
public override void stop_Attack(){
resetActionData();
ai_status = STATUS_IDLE;
}
public override void do_INIT(){
aiAnimation.Play(aiAnimation.getState(AIAnimation_Motorcycle.ANIMATION_IDLE));
isLookTarget = false;
isContinuedLook = false;
checkTarget();
aiAnimation.SetLookAtTarget(true);
isAnimatorLookAt = true;
ai_status = STATUS_IDLE;
}
public override void do_WAIT_ATTACK(){
// Waits ITEM_ID_ATTACK_WAIT_TIME seconds and turns animator look-at back on if isAnimatorLookAt
// has been cleared.
if(action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME]){
resetActionData();
ai_status = STATUS_ATTACK;
}else{
action_totaltime += Time.deltaTime;
if(!isAnimatorLookAt){
checkTarget();
isAnimatorLookAt = true;
aiAnimation.SetLookAtTarget(true);
}
}
}
public override void do_ATTACK(){
// Entries hold [0] the animation, [1] the fire time, [2] stage hit points, [3] the chance of
// weapon damage and [4] the length. attackHandler limits firing to once per entry. Each entry
// start also adds a bullet to the animation.
if(attackCount < temp_data[ITEM_ID_ATTACK_COUNT]){
if(action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD]){
attackHandler = false;
resetActionData();
attackCount += 1;
}else{
action_time += Time.deltaTime;
action_totaltime += Time.deltaTime;
if(action_index < AI_Attack_Action.length){
if(action_status == 0){
tempArray = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(AI_Attack_Action[action_index], typeof(UnityScript.Lang.Array)); temp_attack_action = (float[])tempArray.ToBuiltin(typeof(float));
aiAnimation.Play(aiAnimation.getState(((int)temp_attack_action[0])));
last_action = (int)temp_attack_action[0];
action_status++;
checkTarget();
aiAnimation.setTarget(target);
aiAnimation.addBullet();
aiAnimation.readyFire();
}else if(action_status == 1){
if(temp_attack_action[0] == AIAnimation_Motorcycle.ANIMATION_ATTACK && !attackHandler && action_time >= temp_attack_action[1]){
attackHandler = true;
aiAnimation.fireLight();
if(temp_attack_action[3] > 0 && Random.Range(0f, 1f) < temp_attack_action[3]){
applyDamage(hpScript.getWeaponDamage());
}else{ 
applyStageHitPoint((int)temp_attack_action[2]);
}
}else if(temp_attack_action[4] <= 0 ? !aiAnimation.isPlaying() : action_time >= temp_attack_action[4]){
action_index++;
action_status = 0;
action_time = 0;
attackHandler = false;
}
}
}
}
}else{
// After ITEM_ID_ATTACK_COUNT periods, another round starts only while the incremented loop count
// stays below ITEM_ID_ATTACK_LOOP_COUNT.
if((attack_loop_count += 1) < temp_data[ITEM_ID_ATTACK_LOOP_COUNT]){
aiAnimation.Play(aiAnimation.getState(AIAnimation_Motorcycle.ANIMATION_WAIT_ATTACK));
ai_status = STATUS_WAIT_ATTACK;
resetALL();
aiAnimation.addBullet();
}
}
}
public override void setRunaway(){
ai_status = STATUS_RUNAWAY;
canRemoved = true;
}
public override void setMotorcycle(AI_MOTORCYCLE _motorcycleAI){
motorcycleAI = _motorcycleAI;
}
public override void do_DEAD(){
if(motorcycleAI) motorcycleAI.setGunnerDead();
base.do_DEAD();
}
}
