// Stand-in for the Xperia Play touch-pad and key input plugin. There is no such pad here: nothing
// is pressed and nothing moves.
using UnityEngine;

public class XperiaPlayInput : MonoBehaviour
{
	public float MoveSpeed;
	public float EndMoveSpeed;
	public float StickVectorRatioX;
	public float StickVectorRatioY;
	public float StickVectorRatioMini;
	public Vector2 MovePos;

	public bool GetKeyState(int key) { return false; }
	public Vector2 GetLeftStickVectorPos() { return Vector2.zero; }
	public bool GetStickDownState() { return false; }
	public bool GetMoveDirectionState() { return false; }
}
