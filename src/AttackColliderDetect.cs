/// <summary>
/// Tells the AI_Base on the parent of a collider tagged NPC or Hostage that an attack has started
/// (on enter) or stopped (on exit), passing which side this trigger covers.
/// </summary>
[System.Serializable]
public class AttackColliderDetect : UnityEngine.MonoBehaviour {
    public bool isLeft;

    public void checkAttackStatus(UnityEngine.Collider other, bool Enter) {
        AI_Base ai = other.transform.parent.gameObject.GetComponent(typeof(AI_Base)) as AI_Base;
        if (!ai) return;
        if (Enter) ai.setAttack(true, isLeft); else ai.setAttack(false, isLeft);
    }

    public void OnTriggerEnter(UnityEngine.Collider other) {
        if (other.tag == "NPC" || other.tag == "Hostage") checkAttackStatus(other, true);
    }

    public void OnTriggerExit(UnityEngine.Collider other) {
        if (other.tag == "NPC" || other.tag == "Hostage") checkAttackStatus(other, false);
    }
}
