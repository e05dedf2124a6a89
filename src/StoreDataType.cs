/*
 * Explicit numbers fix each kind of stored data record from zero to ten.
 */
using System;

[Serializable()]
public enum StoreDataType
{
    DataHeader = 0,
    StageStatus = 1,
    LevleStatus = 2,
    GameSettings = 3,
    PlayerInfo = 4,
    Equipments = 5,
    Achievement = 6,
    Product = 7,
    Rating = 8,
    GunRemind = 9,
    Teaching = 10,
}
/// <summary>
/// Column indexes into per-level target data: level and wave settings first, then the NPC fields.
/// </summary>
[Serializable()]
public enum TARGET_DATA_COL
{
    LEVEL_GAME_MODE = 0,
    LEVEL_KIND = 1,
    WAVE_TOTAL_COUNT = 2,
    WAVE_LIMIT_TIME = 3,
    NPC_TYPE_COUNT = 4,
    NPC_MODEL = 5,
    NPC_HP = 6,
    NPC_SCORE = 7,
    NPC_MONEY = 8,
    NPC_SPEED = 9,
    WAVE_GENERATE_TIME = 10,
    NPC_COUNT = 11,
}
