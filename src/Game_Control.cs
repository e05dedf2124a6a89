using UnityEngine;

/// <summary>
/// 操作模式
/// </summary>
public enum Game_Control
{
    Relative = 0,
    Touch,
};
