/// <summary>
/// Once at start, turns the four assigned collider objects about Z by half the difference between
/// the current horizontal FOV and base_hFOV, so their angles follow the screen's field of view.
/// </summary>
[System.Serializable]
public class ColliderHandler : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject inside_left;
    public UnityEngine.GameObject inside_right;
    public UnityEngine.GameObject outside_left;
    public UnityEngine.GameObject outside_right;
    public float base_hFOV = 31.7922f;
    private float current_hFOV;

    public void Start() {
        current_hFOV = Util.getHFOV();
        if (current_hFOV != base_hFOV) {
            // Example: a current FOV of 35.7922 against the 31.7922 base gives 2 degrees for each
            // object.
            float angle = (current_hFOV - base_hFOV) / 2;
            inside_left.transform.Rotate(0f, 0f, angle);
            outside_left.transform.Rotate(0f, 0f, angle);
            inside_right.transform.Rotate(0f, 0f, angle);
            outside_right.transform.Rotate(0f, 0f, angle);
        }
    }

    public void Update() {
    }
}
