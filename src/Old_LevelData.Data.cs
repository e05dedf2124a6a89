using System;

// The other half of Old_LevelData: the enemy rows and AI data that Old_EnemyAI_Base(1).setAIData reads.
public partial class Old_LevelData
{
    /// <summary>
    /// Columns of an enemy row: ENEMY_DATA_WEIGHT (0), then the AI type and the AI data set, the two
    /// indices into ENEMY_AI_DATA.
    /// </summary>
    [NonSerialized]
    public static int ENEMY_DATA_AI_TYPE = 1;

    [NonSerialized]
    public static int ENEMY_DATA_AI_DATA = 2;

    // One row per enemyID.
    static int[][] ENEMY_DATA = new int[][] {
        new int[] { 1, ENEMY_AI_FORWARD, ENEMY_AI_FORWARD_DATA_1 },
    };

    /// <summary>
    /// [AI type][data set] = { AI data by Old_EnemyAI_Forward.ITEM_ID_*, wait actions { state, fade,
    /// add fade time }, attack actions { state, fade, add fade time, hit time } }. States are the LEFT
    /// slots of Old_AIAnimation_Forward(1): 0 attack, 2 idle, 4 reload, 6 move, 8 wait attack.
    /// </summary>
    [NonSerialized]
    public static object[][][] ENEMY_AI_DATA = new object[][][] {
        new object[][] {
            new object[] {
                new float[] { 6, 6, 2, 2, 3, 2, 6, 2 },
                new float[][] { new float[] { 8, 0.2f, 0 }, new float[] { 2, 0.2f, 0 } },
                new float[][] { new float[] { 0, 0.1f, 0, 0.2f }, new float[] { 4, 0.2f, 0, 0 } },
            },
        },
    };

    public static int[] getEnemyData(int enemyID)
    {
        return ENEMY_DATA[enemyID];
    }
}
