/*
 * Builds the firing setup for this ship type from the loaded tables and the player's in-game data.
 * SetShipBullet first runs the base setup. It then creates one bullet trigger for each positive
 * bullet id in the ship-level row, and one trigger each for the left and right parts guns. Every
 * trigger is parented to its mount at zero local offset and stored in m_BulletList or
 * m_PartsBulletList.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class Nor_Canon : Ship
{
    /// <summary>
    /// Parts object name this ship type reports through the Ship override.
    /// </summary>
    public override string m_PartsObjName
    {
        get
        {
            return "N_Canon_A_Parts";
        }
    }

    public override void SetShipBullet()
    {
        base.SetShipBullet();

        Ingame_Player_Data v_PlayerData = DontDestroySingleton<InGameDataManager>.instance.m_PlayerData;

        table_Ship_Level_Info v_SLvInfo = v_PlayerData.m_ShipData.m_ShipLvInfo;
        // PointAngle in this angle row is read at the same index i as BulletPoint and
        // m_BulletPoint below, so all three need at least as many entries as BulletPoint.
        table_Bullet_Angle_Info v_AngleInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Angle>().get_object<table_Bullet_Angle_Info>(v_PlayerData.m_ShipData.m_ShipInfo.BulletAngle);

        //비행기
        for (int i = 0; i < v_PlayerData.m_ShipData.m_ShipLvInfo.BulletPoint.Count; ++i)
        {
            // A value of zero or less leaves that mount empty; a positive value is the bullet type
            // id looked up below.
            if (0 < v_SLvInfo.BulletPoint[i])
            {
                table_Bullet_Type_Info v_BulletInfo =
                     DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Type>().get_object<table_Bullet_Type_Info>(v_SLvInfo.BulletPoint[i]);

                BulletTriggerClass l_BulletTrigger =
                    BulletDataClass.SetBulletData(v_BulletInfo, DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_HelperInfo, v_AngleInfo.PointAngle[i], 0);

                l_BulletTrigger.m_BulletTrigger.transform.parent = m_BulletPoint[i];
                l_BulletTrigger.m_BulletTrigger.transform.localPosition = Vector2.zero;
                // For ship index 10032, only bullets whose prefab name contains "Power" keep their
                // firing sound.
                if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_ShipData.m_ShipInfo.Index == 10032 &&
                    v_BulletInfo.PrefabName.Contains("Power") == false)
                {
                    l_BulletTrigger.m_BulletTrigger._IsPlaySound = false;
                }
                l_BulletTrigger.m_BulletTriggerTimer = l_BulletTrigger.m_BulletTriggerSpeed;
                m_BulletList.Add(l_BulletTrigger);
            }
        }

        //파츠
        table_PartsLevel_Info v_PLvInfo = v_PlayerData.m_PartsInfo.PartsLevel[v_PlayerData.m_Level - 1];
        table_PartsAngle_Info v_PAngleInfo = v_PlayerData.m_PartsInfo.PartsBulletAngle;
        // v_PLvInfo comes from PartsLevel at player level minus one, so level 1 reads entry 0; its
        // left and right ids pick the two parts bullets.
        table_Bullet_Type_Info v_BInfoL = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Type>().get_object<table_Bullet_Type_Info>(v_PLvInfo.BulletPointL);
        table_Bullet_Type_Info v_BInfoR = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Type>().get_object<table_Bullet_Type_Info>(v_PLvInfo.BulletPointR);
        BulletTriggerClass v_BulletTriggerL =
                         BulletDataClass.SetBulletData(v_BInfoL, DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_HelperInfo, v_PAngleInfo.LAngle, 0);

        BulletTriggerClass v_BulletTriggerR =
            BulletDataClass.SetBulletData(v_BInfoR, DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_HelperInfo, v_PAngleInfo.RAngle, 0);

        // Mount 0 takes the left parts gun and mount 1 the right one.
        v_BulletTriggerL.m_BulletTrigger.transform.parent = m_PartBulletPoint[0];
        v_BulletTriggerL.m_BulletTrigger.transform.localPosition = Vector3.zero;
        v_BulletTriggerL.m_BulletTriggerTimer = v_BulletTriggerL.m_BulletTriggerSpeed;

        v_BulletTriggerR.m_BulletTrigger.transform.parent = m_PartBulletPoint[1];
        v_BulletTriggerR.m_BulletTrigger.transform.localPosition = Vector3.zero;
        v_BulletTriggerR.m_BulletTriggerTimer = v_BulletTriggerR.m_BulletTriggerSpeed;

        m_PartsBulletList.Add(v_BulletTriggerL);
        m_PartsBulletList.Add(v_BulletTriggerR);
    }


}
