/*
 * Effect levels: Normal 0, High 1, Low 2, and None at -1.
 */
using UnityEngine;

public enum Effect_Level
{
  Normal,
  High,
  Low,
  None = -1
};
