/*
 * Declares the stage row (name, StageType, formation, wave and a set of ratio values) and a table
 * filled from the StageInfo array of data_manager's game data.
 */
using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Stage_Info : table_object_base
{
    public string StageName;
    public StageType Type;
    public int Formation;
    public int StageWave;
    /// <summary>
    /// The ratio fields mix types: HPRatio, AttackRatio and GoldRatio are whole numbers, the rest
    /// are float.
    /// </summary>
    public int HPRatio;
    public float MoveSpeedRatio;
    public float BulletSpeedRatio;
    public int AttackRatio;
    public float BulletDelayRatio;
    public float ScoreRatio;
    public int GoldRatio;
}

public class table_Stage : table_base<table_Stage_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "StageTable"; }
    }

    /// <summary>
    /// Keys each StageInfo row by Index. A row whose Add throws is logged with its Index and
    /// skipped, and is_init_finished is set once the loop ends.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.StageInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Bullet_Angle_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}
