/*
 * Eight character models; Max, declared last, equals eight, the number of models before it.
 */
using System;

[Serializable()]
public enum TESTMODEL
{
    character_01_00_00,
    character_01_00_01,
    character_01_01_00,
    character_01_01_01,
    character_01_02_00,
    character_01_02_01,
    character_01_03_00,
    character_01_03_01,
    Max,
}
