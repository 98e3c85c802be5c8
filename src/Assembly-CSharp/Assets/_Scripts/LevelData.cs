/*
 * Holds static enemy and level tables and hands out single rows from them. Enemy IDs split into a
 * group and an entry, and level rows are copied to int[] for the current mode's selected main
 * level.
 */
using UnityEngine;

[System.Serializable]
public partial class LevelData : MonoBehaviour
{
    [System.NonSerialized]
    public static int[][][] Enemy_Level_Data;

    [System.NonSerialized]
    public static object[][] Level_Data;

    public static int[] getEnemyData(int enemyID)
    {
        // ID 1203 gives mainIndex 12 and subIndex 3; entries above 99 cannot be reached.
        int mainIndex = enemyID / 100;
        int subIndex = enemyID % 100;

        return Enemy_Level_Data[mainIndex][subIndex];
    }

    public static int[] getLevelData()
    {
        return getLevelData(ConstInstance.subLevelSelectIndex);
    }

    public static int[] getLevelData(int subIndex)
    {
        UnityScript.Lang.Array row = (UnityScript.Lang.Array)Level_Data[ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]][subIndex];
        int[] data = new int[row.length];

        for(int i=0; i < row.length ;i++)
            data[i] = (int)row[i];

        return data;
    }
}
