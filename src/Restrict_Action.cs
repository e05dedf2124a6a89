/*
 * Bit flags restricting actions; NO_KNEEL, bit 0, is the only one.
 */
using System;
[Serializable]
public enum Restrict_Action 
{
    NO_KNEEL    = 1 << 0,       
};
