/// <summary>
/// Records this object's offset from the main camera at start and, while ConstInstance.dynamicMode
/// is set, moves the object every frame to keep that offset.
/// </summary>
[System.Serializable]
public class FollowCamera : UnityEngine.MonoBehaviour {
    private UnityEngine.Vector3 relative_position;
    private UnityEngine.Transform camera_transform;
    private UnityEngine.Transform _transform;

    public void Start() {
        // Camera.main must exist when Start runs.
        relative_position = UnityEngine.Camera.main.gameObject.transform.position - gameObject.transform.position;
        camera_transform = UnityEngine.Camera.main.gameObject.transform;
        _transform = gameObject.transform;
    }

    public void Update() {
        if (ConstInstance.dynamicMode) _transform.position = camera_transform.position - relative_position;
    }
}
