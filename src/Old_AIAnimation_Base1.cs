/*
 * Drives a ModelAnimator component through integer action indices that select names from
 * stateName. Each action holds consecutive slots, chosen by a facing direction of 0 or 1. Awake
 * fetches the ModelAnimator from the same object and logs in debug builds when it is absent.
 * Playback, timing and look-at calls then forward to it. Base indices are registered through the
 * set...Action methods and resolved with getState, while death and move states are played
 * directly. Fade and speed defaults are static and shared across instances.
 */
using UnityEngine;

[System.Serializable]
public class Old_AIAnimation_Base1 : MonoBehaviour {
    [System.NonSerialized]
    public static float crossFadeTime = 0.3f;
    [System.NonSerialized]
    public static float shortCrossFadeTime = 0.15f;
    [System.NonSerialized]
    public static float animationSpeed = 1.0f;
    public float minimumRunSpeed = 1.0f;
    public UnityScript.Lang.Array stateName = new UnityScript.Lang.Array();
    protected int animationDirection;
    protected bool isFixDirection;
    protected int[] onceStates;
    protected int[] loopStates;
    protected int moveAction;
    protected int idleAction;
    protected int deadAction;
    protected int flashedAction;
    protected int flashResumeAction;
    protected int currentAction;
    public ModelAnimator modelAnimation;

    public virtual void Awake() {
        this.modelAnimation = this.GetComponent(typeof (ModelAnimator)) as ModelAnimator;
        if (this.modelAnimation == null && Debug.isDebugBuild) Debug.LogError(" modelAnimation is Empty! ");
    }

    public virtual void Start() {
    }

    public virtual int getDirection() {
        // eulerAngles.y is in [0, 360), so a yaw under 180 yields 1 and anything else 0, such as
        // 90 giving 1 and 270 giving 0. After fixDirection(true), the previously computed value is
        // returned unchanged.
        if (!this.isFixDirection) this.animationDirection = this.transform.eulerAngles.y >= 0.0 && this.transform.eulerAngles.y < 180.0 ? 1 : 0;
        return this.animationDirection;
    }

    public virtual void fixDirection(bool @fixed) {
        this.isFixDirection = @fixed;
    }

    public virtual string getState(int index) {
        this.currentAction = index;
        // Stores the index for getCurrentAction before adding the direction, so index 4 facing yaw
        // 90 resolves to stateName[5].
        return (string) this.stateName[index + this.getDirection()];
    }

    public virtual float getLength(int index) {
        // Reports the animator's playLength divided by the shared speed, so 3 at animationSpeed
        // 1.5 gives 2.
        return this.modelAnimation.playLength / Old_AIAnimation_Base1.animationSpeed;
    }

    public virtual void setMoveAction(int action) {
        this.moveAction = action;
    }

    public virtual void setIdleAction(int action) {
        this.idleAction = action;
    }

    public virtual void setDeadAction(int action) {
        this.deadAction = action;
    }

    public virtual void setFlashedAction(int action) {
        this.flashedAction = action;
    }

    public virtual void setFlashResumeAction(int action) {
        this.flashResumeAction = action;
    }

    public virtual int getFlashedAction() {
        return this.flashedAction;
    }

    public virtual int getFlashResumeAction() {
        return this.flashResumeAction;
    }

    public virtual int getCurrentAction() {
        return this.currentAction;
    }

    public virtual void playDeath() {
        // Range(0, 2) returns 0 or 1, so one of the two slots starting at deadAction is played at
        // random, independent of facing.
        this.modelAnimation.Play((string) this.stateName[this.deadAction + UnityEngine.Random.Range(0, 2)]);
    }

    public virtual void CrossFadeDeath(float crossFadeTime) {
        this.modelAnimation.Play((string) this.stateName[this.deadAction + UnityEngine.Random.Range(0, 2)], crossFadeTime);
    }

    public virtual bool isPlaying() {
        return this.modelAnimation.isPlay;
    }

    public virtual bool isPlaying(float extendTime) {
        return this.modelAnimation.playTime < extendTime;
    }

    public virtual void SetSpeed(float speed) {
        this.modelAnimation.Play((string) this.stateName[this.moveAction + this.getDirection()]);
    }

    public virtual void SetStateName(string[] names) {
        // Writes slots 0 to names.Length - 1 in order; entries past that keep their previous
        // names.
        for (int i = 0; i < names.Length; i++) this.stateName[i] = names[i];
    }

    public virtual void Play(string name) {
        this.CrossFade(name, 0.0f, 0);
    }

    public virtual void CrossFade(string name) {
        this.CrossFade(name, 0.0f, 0);
    }

    public virtual void CrossFade(string name, float fade, int add_crossfade_time) {
        this.modelAnimation.Play(name);
    }

    public virtual void CrossFadeQueued(string name, float fade, QueueMode queue_mode, int add_crossfade_time) {
        this.CrossFade(name, fade, add_crossfade_time);
    }

    public virtual float GetActionTime() {
        return this.modelAnimation.playTime;
    }

    public virtual void SetLookAtTarget(Transform _lookAtTarget) {
        this.modelAnimation.SetLookAtTarget(_lookAtTarget);
    }

    /// <summary>
    /// The weight overload passes _weight through unchanged; the bool overload below toggles
    /// look-at without naming a target.
    /// </summary>
    public virtual void SetLookAtTarget(Transform _lookAtTarget, float _weight) {
        this.modelAnimation.SetLookAtTarget(_lookAtTarget, _weight);
    }

    public virtual void SetLookAtTarget(bool is_enable) {
        this.modelAnimation.SetLookAtTarget(is_enable);
    }
}
