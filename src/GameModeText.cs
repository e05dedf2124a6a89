using UnityEngine;

/// <summary>
/// Names three text slots, Name, Success and Fail, numbered 0 to 2.
/// </summary>
public enum GameModeText
{
     Name,
     Success,
     Fail,
};
