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
        UnityScript.Lang.Array aa = (UnityScript.Lang.Array)Level_Data[ConstInstance.mainLevelSelectIndex[(int)ConstInstance.gameMode]][subIndex];
        int[] bb = new int[aa.length];

        for(int i=0; i < aa.length ;i++)
            bb[i] = (int)aa[i];

        return bb;
    }
}
