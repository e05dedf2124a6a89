/*
 * Drives an enemy that rises to a waypoint, takes a hostage, attacks in rounds and then lowers
 * itself back to waypoint 0 to run away. Each do_ method handles one ai_status value and sets the
 * next one. FORWARD climbs with GetUpMove. IDLE waits and grabs the hostage, WAIT_ATTACK plays
 * waiting animations and ATTACK fires over timed periods. RELOAD loops back, and WITHDRAW descends
 * with GetDownMove. The climb and the descent share moveCnt and savePos. Hostage state is held in
 * isHostageAlive and isCatchHostage, and it decides how each round restarts.
 */
using UnityEngine;


public class AI_KIDNAPPER_LIFT : AI_ENEMY_BASE {
public static int ITEM_ID_IDLE_WAIT_TIME = 1;
public static int ITEM_ID_ATTACK_WAIT_TIME = 2;
public static int ITEM_ID_ATTACK_PERIOD = 3;
public static int ITEM_ID_ATTACK_COUNT = 4;
public static int ITEM_ID_ATTACK_LOOP_COUNT = 5;
public static int ITEM_ID_LIFT_SPEED;
/// <summary>
/// Seconds spent in the current climb or descent, used as the Lerp factor for horizontal travel. A
/// value of zero marks the first frame of a move.
/// </summary>
private float moveCnt;
/// <summary>
/// Start point of the current move, captured while moveCnt is zero so x and z can be interpolated
/// from it.
/// </summary>
private Vector3 savePos;
private bool isHostageAlive = true;
/// <summary>
/// Set once the hostage is taken, so later rounds that return to IDLE do not grab it again.
/// </summary>
private bool isCatchHostage;
private AI_HOSTAGE_KIDNAPPED hostageAI;
public  override void Start(){
base.Start();
savePos = transform.position;
// With the CharacterController removed, the position comes only from the direct transform writes
// in GetUpMove and GetDownMove.
CharacterController scr = gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
if(scr) Destroy(scr);
}
public override void do_INIT(){
PickNextWaypoint(false);
aiAnimation.SetSpeed(2.0f);
ai_status = STATUS_FORWARD;
}
public  override void do_FORWARD(){
// GetUpMove returns true only on the frame it snaps onto the waypoint. The animation is then
// frozen and facing is fixed for the stationary attack phase.
if(GetUpMove(temp_data[ITEM_ID_LIFT_SPEED])){
aiAnimation.SetSpeed(0);
aiAnimation.fixDirection(true);
ai_status = STATUS_IDLE;
resetActionData();
}
if(!isInitDirection) isInitDirection = true;
}
public  override void do_IDLE(){
RotateTowards(target.position);
if(action_totaltime >= temp_data[ITEM_ID_IDLE_WAIT_TIME]){
ai_status = STATUS_WAIT_ATTACK;
// The hostage is attached to the left hand only once and only while alive, with saveKidnappedPos
// called before the attach.
if(isHostageAlive && hostageAI && !isCatchHostage){
isCatchHostage = true;
hostageAI.saveKidnappedPos();
aiAnimation.setObjectToLeftHand(hostageAI.transform, true, false);
}
resetActionData();
}else{
action_totaltime += Time.deltaTime;
}
}
public override void do_WAIT_ATTACK(){
checkTarget();
RotateTowards(target.position);
if(action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME]){
resetActionData();
ai_status = STATUS_ATTACK;
}else{
action_time += Time.deltaTime;
action_totaltime += Time.deltaTime;
// Each wait entry is read as a float array whose first value is an animation state, and -1 skips
// the entry without playing anything. action_status 0 starts an entry, and 1 waits for its
// animation to finish.
if(action_index < AI_Attack_Wait_Action.length){
if(action_status == 0){
tempArray = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(AI_Attack_Wait_Action[action_index], typeof(UnityScript.Lang.Array)); temp_wait_action = (float[])tempArray.ToBuiltin(typeof(float));	
if(temp_wait_action[0] != -1){
aiAnimation.Play(aiAnimation.getState(((int)temp_wait_action[0])));
action_status++;
}else{
action_index++;
action_status = 0;
action_time = 0;
}
}else if(action_status == 1){
if(!aiAnimation.isPlaying()){
action_index++;
action_status = 0;
action_time = 0;
}
}
}
}
}
public override void do_ATTACK(){
checkTarget();
RotateTowards(target.position);
// ATTACK runs ITEM_ID_ATTACK_COUNT periods of ITEM_ID_ATTACK_PERIOD seconds. Each period clears
// attackHandler and restarts the entry list.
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
checkTarget();
aiAnimation.setTarget(target);
aiAnimation.readyFire();
last_action = (int)temp_attack_action[0];
action_status++;
}else if(action_status == 1){
// Entries hold [0] the animation state, [1] the fire time, [2] stage hit points, [3] the chance of
// weapon damage and [4] the entry length. attackHandler limits firing to once per entry. With [3]
// = 0.25, about a quarter of shots apply weapon damage and the rest apply [2] as stage hit points.
// With [3] = 0, every shot takes the stage path.
if(temp_attack_action[0] == AIAnimation_Kidnapper.ANIMATION_ATTACK && !attackHandler && action_time >= temp_attack_action[1]){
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
// The loop counter is incremented before the comparison, so the round that reaches
// ITEM_ID_ATTACK_LOOP_COUNT withdraws instead of reloading. Withdrawing heads for waypoint 0 and
// hands the hostage its own withdraw.
if((attack_loop_count += 1) >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT]){
ai_status = STATUS_WITHDRAW;
aiAnimation.fixDirection(false);
curWayPoint = Find(enemyWayPointID, 0);
setWaypoint(false, false);
aiAnimation.SetSpeed(2.0f);
if(isHostageAlive && hostageAI){
aiAnimation.setObjectToLeftHand(hostageAI.transform, false, false);
hostageAI.setWithdraw();
}
}else{
// The reload animation plays only when there is no live hostage. With a live hostage, RELOAD ends
// as soon as no animation is playing.
if(!isHostageAlive) aiAnimation.Play(aiAnimation.getState(AIAnimation_Kidnapper.ANIMATION_RELOAD));
ai_status = STATUS_RELOAD;
resetALL();
}
}
}
public  override void do_SUPPLY(){
}
public override void do_RELOAD(){
if(!aiAnimation.isPlaying()){
// A live hostage sends the cycle back through the IDLE wait, and without one it goes straight to
// WAIT_ATTACK.
if(isHostageAlive){
ai_status = STATUS_IDLE;
aiAnimation.Play(aiAnimation.getState(AIAnimation_Kidnapper.ANIMATION_IDLE));
}else{
ai_status = STATUS_WAIT_ATTACK;
}
}
}
public  override void do_WITHDRAW(){
if(GetDownMove(temp_data[ITEM_ID_LIFT_SPEED])) ai_status = STATUS_RUNAWAY;
}
/// <summary>
/// Releases and notifies the hostage before the base death handling runs.
/// </summary>
public override void do_DEAD(){
if(hostageAI){
aiAnimation.setObjectToLeftHand(hostageAI.transform, false, false);
hostageAI.setKidnapperDead();
}
base.do_DEAD();
}
public  override bool GetUpMove(float speed){
Vector3 pos;
// Height rises by speed per second and is clamped at the waypoint. For speed 2 and a gap of 4
// units, the climb takes 2 seconds.
if(transform.position.y < target_waypointPosition.y){
pos = transform.position;
pos.y = transform.position.y + speed * Time.deltaTime;
transform.position = pos;
if(transform.position.y > target_waypointPosition.y){
pos = transform.position;
pos.y = target_waypointPosition.y;
transform.position = pos;
}
}
if(moveCnt == 0)savePos = transform.position;
pos = transform.position;
// Mathf.Lerp clamps moveCnt at 1, so x and z reach the waypoint after one second even while the
// climb goes on. In the 2 second example, they arrive halfway through. A climb shorter than a
// second ends with the snap below covering the remaining distance.
pos.x = Mathf.Lerp(savePos.x, target_waypointPosition.x, moveCnt);
transform.position = pos;
pos = transform.position;
pos.z = Mathf.Lerp(savePos.z, target_waypointPosition.z, moveCnt);
transform.position = pos;
moveCnt += Time.deltaTime;
// Arrival depends only on height. Snapping to the whole waypoint and resetting moveCnt prepare the
// next move.
if(transform.position.y >= target_waypointPosition.y){
moveCnt = 0;
transform.position = target_waypointPosition;
return true;
}else{
return false;
}
}
/// <summary>
/// Mirrors GetUpMove for descending and shares moveCnt and savePos with it, so a climb and a
/// descent must not overlap.
/// </summary>
public  override bool GetDownMove(float speed){
Vector3 pos;
if(transform.position.y > target_waypointPosition.y){
pos = transform.position;
pos.y = transform.position.y - speed * Time.deltaTime;
transform.position = pos;
if(transform.position.y < target_waypointPosition.y){
pos = transform.position;
pos.y = target_waypointPosition.y;
transform.position = pos;
}
}
if(moveCnt == 0)savePos = transform.position;
pos = transform.position;
pos.x = Mathf.Lerp(savePos.x, target_waypointPosition.x, moveCnt);
transform.position = pos;
pos = transform.position;
pos.z = Mathf.Lerp(savePos.z, target_waypointPosition.z, moveCnt);
transform.position = pos;
moveCnt += Time.deltaTime;
if(transform.position.y <= target_waypointPosition.y){
moveCnt = 0;
transform.position = target_waypointPosition;
return true;
}else{
return false;
}
}
/// <summary>
/// Interrupts an attack by returning to WAIT_ATTACK with fresh action data. In any other state it
/// returns false and changes nothing.
/// </summary>
public  override bool Stop(){
if(ai_status == STATUS_WAIT_ATTACK || ai_status == STATUS_ATTACK){
ai_status = STATUS_WAIT_ATTACK;
resetActionData();
attackHandler = false;
return true;
}else{
return false;
}
}
public override void setHostage(AI_HOSTAGE_KIDNAPPED _hostageAI){
hostageAI = _hostageAI;
(GetComponent(typeof(AIAnimation_Base)) as AIAnimation_Base).setAnimatorCullingModeAlways();
}
/// <summary>
/// Releases the dead hostage from the left hand and plays the hostage death animation. From then
/// on, RELOAD skips the IDLE wait.
/// </summary>
public override void setHostageDead(){
if (Debug.isDebugBuild) Debug.LogWarning(name + "->setHostageDead");
isHostageAlive = false;
if(hostageAI) aiAnimation.setObjectToLeftHand(hostageAI.transform, false, false);
aiAnimation.Play(aiAnimation.getState(AIAnimation_Kidnapper.ANIMATION_HOSTAGE_DIE));
}
}
