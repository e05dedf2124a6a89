/*
 * Names the help screen tabs, CONTROL, ITEMS and CREDITS, from 0.
 */
using UnityEngine;

public enum HelpTabType
{
    CONTROL,
    ITEMS,
    CREDITS
};
