/// <summary>
/// Rotates this object about Z by half the gap between the current and base horizontal FOV, caching
/// the FOV in a static shared by all instances.
/// </summary>
[System.Serializable]
public class ColliderAngleAdjust : UnityEngine.MonoBehaviour {
    [System.NonSerialized]
    private static float current_hFOV;
    [System.NonSerialized]
    private static float base_hFOV = 31.7922f;

    public void Start() {
        if (current_hFOV == 0) current_hFOV = Util.getHFOV();
        if (current_hFOV != base_hFOV) {
            float angle = (current_hFOV - base_hFOV) / 2;
            transform.Rotate(0f, 0f, angle);
        }
    }
}
