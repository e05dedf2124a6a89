/// <summary>
/// Slides moveTarget, or this object when none is set, toward negative X at moveDistance units per
/// second, with the speed chosen from the level kind at start.
/// </summary>
[System.Serializable]
public class GameObjectMove : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject moveTarget;
    public float moveDistance = 0.5f;
    private UnityEngine.Transform target_transform;

    public void Start() {
        if (moveTarget == null) moveTarget = gameObject;
        target_transform = moveTarget.transform;
        int[] levelData = LevelData.getLevelData(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
        int levelKind = levelData[0];
        // The inspector value is overwritten here: level kinds 6 and 3 move at 1 unit per second,
        // and any other kind stays still.
        moveDistance = (levelKind == 6 || levelKind == 3) ? 1f : 0f;
        target_transform.position = target_transform.position - UnityEngine.Vector3.right * moveDistance * UnityEngine.Time.deltaTime;
    }

    public void Update() {
        if (moveDistance == 0) target_transform.position = target_transform.position - UnityEngine.Vector3.zero; else target_transform.position = target_transform.position - UnityEngine.Vector3.right * moveDistance * UnityEngine.Time.deltaTime;
    }
}
