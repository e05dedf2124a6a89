using UnityEngine;

/// <summary>
/// Marks the sniper-scope camera; InputControl moves the camera's rect itself and only keeps this
/// script.
/// </summary>
[System.Serializable]
public class AdjustSniperCamera : MonoBehaviour
{
}
