// Stand-in for the NGUI cameras and motion: UICamera, UIDragCamera, UIDraggableCamera,
// IgnoreTimeScale, SpringPosition. Dragging is not simulated; they keep only what the callers read.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// Id of the touch behind the current event; -1 is the mouse. The player sets it.
	public static int currentTouchID = -1;
}

public class UIDraggableCamera : MonoBehaviour
{
	public void Press(bool isPressed) { }
}

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

public class IgnoreTimeScale : MonoBehaviour { }

public class SpringPosition : IgnoreTimeScale
{
	public Vector3 target;
}
