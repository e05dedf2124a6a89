/*
 * Keeps the rider idle in its riding animation and switches it to running away when the motorcycle
 * calls setRunaway. On death it reports through setRiderDead so the bike releases it.
 */
using UnityEngine;


public class AI_MOTOR_RIDER : AI_ENEMY_BASE {
private AI_MOTORCYCLE motorcycleAI;
public  override void Start(){
base.Start();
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
aiAnimation.Play(aiAnimation.getState(AIAnimation_Motorcycle.ANIMATION_RIDE));
ai_status = STATUS_IDLE;
}
public override void setRunaway(){
ai_status = STATUS_RUNAWAY;
canRemoved = true;
}
public override void setMotorcycle(AI_MOTORCYCLE _motorcycleAI){
motorcycleAI = _motorcycleAI;
}
public override void do_DEAD(){
if(motorcycleAI) motorcycleAI.setRiderDead();
base.do_DEAD();
}
}
