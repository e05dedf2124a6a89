/*
 * Moves a motorcycle along its waypoints starting from the last one, carrying a rider attached to
 * the right hand and a gunner attached to the left. On arrival, checkStatus picks the next step
 * from which passengers are alive. The rider and gunner report their deaths through setRiderDead
 * and setGunnerDead from their own do_DEAD. The gunner reads isReachTurnPoint to know when it may
 * attack.
 */
using UnityEngine;


public class AI_MOTORCYCLE : AI_ENEMY_BASE {
public static int ITEM_ID_FORWARD_SPEED_LEFT;
public static int ITEM_ID_FORWARD_SPEED_RIGHT = 1;
public static int ITEM_ID_FORWARD_SPEED = 2;
/// <summary>
/// Set on the first arrival, so the next arrival ends the ride.
/// </summary>
public bool isReachTurnPoint;
private bool isGunnerAlive = true;
private AI_MOTOR_GUNNER gunnerAI;
private bool isRiderAlive = true;
private AI_MOTOR_RIDER riderAI;
public  override void Start(){
isLookTarget = false;
base.Start();
// A spawn below ground is lifted to a height of 1.
if(transform.position.y < 0){
Vector3 pos = transform.position;
pos.y = 1;
transform.position = pos;
}
}
public override void start_Attack(){
}
public override void stop_Attack(){
}
public override void do_INIT(){
curWayPoint = FindEnd(enemyWayPointID);
setWaypoint(false);
if(riderAI) aiAnimation.setObjectToRightHand(riderAI.transform, true, true);
if(gunnerAI) aiAnimation.setObjectToLeftHand(gunnerAI.transform, true, true);
ai_status = STATUS_FORWARD;
}
public  override void do_FORWARD(){
// ITEM_ID_FORWARD_SPEED_LEFT is 0, so the direction value becomes the index itself, and a
// direction of 1 selects ITEM_ID_FORWARD_SPEED_RIGHT.
if(isDynamic) currentSpeedIdx = ITEM_ID_FORWARD_SPEED_LEFT + aiAnimation.getDirection();
else currentSpeedIdx = ITEM_ID_FORWARD_SPEED;
if(doMove(temp_data[currentSpeedIdx])) checkStatus();
}
public override void do_DEAD(){
if(isRiderAlive && riderAI) aiAnimation.setObjectToRightHand(riderAI.transform, false, true);
if(isGunnerAlive && gunnerAI) aiAnimation.setObjectToLeftHand(gunnerAI.transform, false, true);
base.do_DEAD();
}
public  override void checkStatus(){
// On the first arrival, with both passengers alive the bike turns toward waypoint 0. With only the
// rider alive it runs away, and without the rider it is destroyed by 10000 damage.
if(!isReachTurnPoint){
isReachTurnPoint = true;
if(isGunnerAlive && isRiderAlive){
curWayPoint = Find(enemyWayPointID, 0);
setWaypoint(false);
}else if(isRiderAlive){
ai_status = STATUS_RUNAWAY;
canRemoved = true;
if(riderAI){
aiAnimation.setObjectToRightHand(riderAI.transform, false, true);
riderAI.setRunaway();
}
}else{
hpScript.applyDamage(10000);
if(gunnerAI) aiAnimation.setObjectToLeftHand(gunnerAI.transform, false, true);
}
}else{
// On the second arrival, a living rider runs away and both passengers are released. Otherwise the
// bike is destroyed.
if(isRiderAlive){
ai_status = STATUS_RUNAWAY;
canRemoved = true;
if(riderAI){
aiAnimation.setObjectToRightHand(riderAI.transform, false, true);
riderAI.setRunaway();
}
if(isGunnerAlive && gunnerAI){
aiAnimation.setObjectToLeftHand(gunnerAI.transform, false, true);
gunnerAI.setRunaway();
}
}else{
hpScript.applyDamage(10000);
if(gunnerAI) aiAnimation.setObjectToLeftHand(gunnerAI.transform, false, true);
}
}
}
public override void setGunner(AI_MOTOR_GUNNER _gunnerAI){
gunnerAI = _gunnerAI;
}
public override void setGunnerDead(){
if (Debug.isDebugBuild) Debug.LogWarning(name + "->setGunnerDead");
isGunnerAlive = false;
if(gunnerAI) aiAnimation.setObjectToLeftHand(gunnerAI.transform, false, true);
}
public override void setRider(AI_MOTOR_RIDER _riderAI){
riderAI = _riderAI;
}
public override void setRiderDead(){
if (Debug.isDebugBuild) Debug.LogWarning(name + "->setRiderDead");
isRiderAlive = false;
if(riderAI) aiAnimation.setObjectToRightHand(riderAI.transform, false, true);
}
}
