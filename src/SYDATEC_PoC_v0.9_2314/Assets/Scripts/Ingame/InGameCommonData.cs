/*
 * Gathers the shared vocabulary of gameplay code: tag, layer and prefab-path constants, static run
 * counters, plain holders for a run's player loadout and stage results, and inspector-editable
 * tuning for the player, enemies and bosses. BulletDataClass.SetBulletData holds the file's only
 * logic. It takes a pooled shot object, configures it from a bullet table row, adds helper bonuses
 * and the player's booster percentage, and returns the shot paired with its fire delay.
 */
using UnityEngine;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;

/// <summary>
/// As a struct, each copy is independent, so changing a copy leaves the original untouched.
/// </summary>
public struct BulletTriggerData
{
    public int m_BulletNum;
    public float m_BulletSpeed;
    public float m_AccelerationSpeed;
    public float m_AccelerationTurn;
    public float m_BetweenDelay;

    public float m_BulletAngle;

    public BulletTriggerData(int p_BulletNum, float p_BulletSpeed, float m_AccelSpeed, float m_AccelTurn, float p_Delay, float p_BulletAngle)
    {
        m_BulletNum = p_BulletNum;
        m_BulletSpeed = p_BulletSpeed;

        m_AccelerationSpeed = m_AccelSpeed;
        m_AccelerationTurn = m_AccelTurn;

        m_BetweenDelay = p_Delay;

        m_BulletAngle = p_BulletAngle;
    }
}

public static class InGameCommonData
{
    public const int INGAME_BG_WIDTH = 800;
    public const int INGAME_BG_HEIGHT = 1280;

    public static Vector2 m_BGLeftTop;
    public static Vector2 m_BGRightBottom;

    /// <summary>
    /// Each path ends in a slash so a prefab name can be appended directly.
    /// </summary>
    public const string m_PlayerResourcePath = "Prefab/Player/Ship/";
    public const string m_AssistantResourcePath = "Prefab/Player/Wing/";
    public const string m_HelperResourcePath = "Prefab/Player/Helper/";
    public const string m_ShieldResourcePath = "Prefab/Player/Shield/";

    public const string m_PartsResourcePath = "Prefab/Player/Parts/";

    public const float m_PlayerStartHeight = -6f;
    public const float m_EnemyBulletFireHeight = -1.5f;

    /// <summary>
    /// These static counters keep their values across scene loads until code assigns them again.
    /// </summary>
    public static int m_Score;
    public static int m_Magnification;
    public static int m_Jewaly;
    public static int m_Gold;
    public static int m_Stage;

    public static int m_PlayerCount = 0;

    public const float m_PlayerBulletAVGSpeed = 1f;
    public const float m_EnemyBulletAVGSpeed = 1f;

    /// <summary>
    /// Tags are compared as exact text, so each string must match a tag defined in the Unity
    /// project, case included.
    /// </summary>
    public const string m_PlayerTag = "Player";
    public const string m_EnemyTag = "Enemy";
    public const string m_BossTag = "Boss";
    public const string m_BossBodyTag = "BossBody";
    public const string m_BossPartsTag = "BossParts";
    public const string m_PlayerBulletTag = "PlayerBullet";
    public const string m_EnemyBulletTag = "EnemyBullet";
    public const string m_EnemyLaserTag = "EnemyLaser";
    public const string m_SpiderWebTag = "SpiderWeb";
    public const string m_ShieldTag = "Shield";
    public const string m_ShieldWingTag = "ShieldWing";
    public const string m_IngameItemTag = "IngameItem";

    /// <summary>
    /// Layer names must likewise match the project's layer list; the item layer is ItemCol while
    /// its tag is IngameItem.
    /// </summary>
    public const string m_IngameItemLayer = "ItemCol";
    public const string m_PlayerLayer = "Player";
    public const string m_EnemyLayer = "Enemy";
    public const string m_BossLayer = "Boss";
    public const string m_PlayerBulletLayer = "PlayerBullet";
    public const string m_EnemyBulletLayer = "EnemyBullet";
    public const string m_ShieldWingLayer = "ShieldWing";

    public const int m_Pattern_StartAttackProbability = 50;

    public static int m_EnemySeqCount = 1;

    public const int m_ShipSeq = 0;
    public const int m_BonusScoreRatio = 4;
    public const float m_MagnetDistance = 3f;
    public const float m_MagnetMoveSpeed = 20f;
}

public struct Ingame_Damage_Info
{
    public int m_Damage;
    public int m_Body;

    public Ingame_Damage_Info(int p_Damage, int p_Body)
    {
        m_Damage = p_Damage;
        m_Body = p_Body;
    }
}

/// <summary>
/// Carries the player's loadout into a run. Of the booster values, SetBulletData reads only
/// m_BoosterPower.
/// </summary>
public class Ingame_Player_Data
{
    //--------기체관련 초기값---------
    public int m_PlayerCount;

    public int m_IsHero = 1;

    public int m_ShieldCount;
    public int m_BombCount;
    public int m_NitroCount;

    public int m_ShipIdx;

    //인게임에서 필요한 파츠의 정보값만 가지고있음
    public int m_Level;
    public IngameShipData m_ShipData;

    //인게임에서 필요한 파츠의 정보값만 가지고있음
    public table_Parts_Info m_PartsInfo;
    //인게임에서 필요한 Helper의 정보값만 가지고있음
    public table_Helper_Info m_HelperInfo;
    public table_Shield_Info m_ShieldInfo;
    public table_Bomb_Info m_BombInfo;
    public table_Nitro_Info m_NitroInfo;

    //--------보조기기초기값----------
    public int m_WingLevel;
    //인게임에서 필요한 보조기기 정보값만 가지고있음
    public IngameWingData m_WingData;

    public int m_BoosterGold;
    public int m_BoosterScore;
    /// <summary>
    /// SetBulletData treats this as a percentage bonus on shot power; 0 or less leaves power
    /// unchanged.
    /// </summary>
    public int m_BoosterPower;

    /// <summary>
    /// Creates the ship and wing holders so their table rows can be assigned without null checks;
    /// the other table rows start null.
    /// </summary>
    public Ingame_Player_Data()
    {
        m_ShipData = new IngameShipData();
        m_WingData = new IngameWingData();
    }
}

public class IngameShipData
{
    public table_Ship_Info m_ShipInfo;
    public table_Ship_Level_Info m_ShipLvInfo;


    public IngameShipData()
    {
    }
}

public class IngameWingData
{
    public table_Wing_Info m_WingInfo;
    public table_WingLevel_Info m_WingLevelInfo;

    public IngameWingData()
    {
    }
}

public class Ingame_Infomation_Data
{
	public IngameType m_IngameType;

    public int m_StageNum;
    public int m_DeckIndex;

    public int m_Score;
    public int m_Magnification;

    public int m_ItemBox;
    public int m_Gold;

    public int m_RubyContinueCount;

    public int m_BlowFlyAccumulateCount;
    public int m_BugAccumulateCount;
    public int m_BeetleAccumulateCount;
    public int m_BugKingAccumulateCount;
    public int m_BossAccumulateCount;
	public int m_ShipUnionAccumulateCount;
	public int m_AdvertisementAccumulateCount;

    public int m_Social_BlowFlyAccumulateCount;
    public int m_Social_BugAccumulateCount;
    public int m_Social_BeetleAccumulateCount;
    public int m_Social_BugKingAccumulateCount;
    public int m_Social_BossAccumulateCount;
    public int m_Social_BombAccumulateCount;
    public int m_Social_ItemBoxAccumulateCount;

    public table_Planet_Info m_IngamePlanetInfo;

    public bool m_PlanetClear;
    public bool m_PlanetPause;

    /// <summary>
    /// The mission list is created along with the object, so it is empty rather than null until
    /// reassigned.
    /// </summary>
    [SerializeField]
	public List<IngameMissionData> data = new List<IngameMissionData>();
}

/// <summary>
/// SetBulletData fills m_BulletTriggerSpeed from the table's BulletDelay and leaves
/// m_BulletTriggerTimer at 0.
/// </summary>
public class BulletTriggerClass
{
    public float m_BulletTriggerSpeed;
    public float m_BulletTriggerTimer;

    public UbhBaseShot m_BulletTrigger;

    public BulletTriggerClass()
    {

    }
}

public class BulletDataClass
{
    public BulletDataClass()
    {
    }

    /// <summary>
    /// Requires a pool for p_BInfo.PrefabName and a non-null InGameDataManager.m_PlayerData, since
    /// both are read without checks. Acceleration is reset to 0 on every call.
    /// </summary>
    public static BulletTriggerClass SetBulletData(table_Bullet_Type_Info p_BInfo, table_Helper_Info p_HelperInfo = null, float p_BAngle = 0, int BulletCount = 0)
    {
        BulletTriggerClass p_Class = new BulletTriggerClass();

        p_Class.m_BulletTriggerSpeed = p_BInfo.BulletDelay;
        p_Class.m_BulletTrigger = NormalSingleton<BulletPoolManager>.instance.Get_pool_object<UbhBaseShot>(p_BInfo.PrefabName);
        p_Class.m_BulletTrigger._BulletNum = p_BInfo.BulletNumber;
        p_Class.m_BulletTrigger._BulletSpeed = p_BInfo.BulletSpeed;
        p_Class.m_BulletTrigger._AccelerationSpeed = 0;
        p_Class.m_BulletTrigger._AccelerationTurn = 0;
        // This table value is overwritten below by the final power, once the bonuses are added.
        p_Class.m_BulletTrigger.m_Power = p_BInfo.Power;
        p_Class.m_BulletTrigger.m_Penetration = p_BInfo.Penetration;

        int Power = p_BInfo.Power;

        // The helper's power is added before the booster applies, so the booster percentage also
        // scales helper power.
        if (p_HelperInfo != null)
        {
            p_Class.m_BulletTrigger._BulletNum += p_HelperInfo.BulletNumber;
            Power += p_HelperInfo.Power;
        }

        if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BoosterPower > 0)
        {
            // Example: power 100, helper 20, booster 15 gives 120 + RoundToInt(120 * 0.15) = 120 +
            // 18 = 138; an exact .5 rounds to the even integer.
            Power += Mathf.RoundToInt(Power * (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BoosterPower * 0.01f));
        }

        p_Class.m_BulletTrigger.m_Power = Power;

        // Type picks the shot class: 0 is linear and also takes p_BAngle, 1 is homing, and 2 or
        // any other value needs no extra setup. If the pooled object is not that class, the as
        // cast yields null and the next assignment throws, so Type must agree with PrefabName.
        switch (p_BInfo.Type)
        {
            case 0:
                {
                    UbhLinearShot v_BulletTrigger = p_Class.m_BulletTrigger as UbhLinearShot;
                    v_BulletTrigger._BetweenDelay = p_BInfo.BulletInterval;
                    v_BulletTrigger._Angle = p_BAngle;
                }
                break;
            case 1:
                {
                    UbhHomingPlayerShot v_BulletTrigger = p_Class.m_BulletTrigger as UbhHomingPlayerShot;
                    v_BulletTrigger._BetweenDelay = p_BInfo.BulletInterval;
                }
                break;
            case 2:
                {
                    
                }
                break;
        }

        return p_Class;
    }
}

/// <summary>
/// Serialized so Unity can edit and save it in the inspector; for instances already saved in a
/// scene or asset, the stored values replace these initializers. A HelpAttribute's second argument
/// is non-empty only on the first field of each group.
/// </summary>
[System.Serializable]
public class Data_Design_Player
{
    [HelpAttribute("기체 등장 시간", "연출")]
    public float m_ShipStartPointMoveTime = 1;
    [HelpAttribute("보조기체 등장 시간", "")]
    public float m_AssistantMachineMoveTime = 1;

    [HelpAttribute("합체후 충돌시 정지시간", "")]
    public float m_ShipHitTime = 1;
    [HelpAttribute("거미줄에 잡혔을때 따라가는 시간", "")]
    public float m_ShipSpiderMoveTime = 1;

    [HelpAttribute("합체시 파츠 따라오는시간", "")]
    public float m_ShipPartsFollowMoveTime = 1;
    [HelpAttribute("합체시 파츠 붙는시간", "")]
    public float m_ShipPartsUnionTime = 1;

    [HelpAttribute("워프시 시작위치 높이", "")]
    public float m_ShipWarpPointHeight = -3f;
    [HelpAttribute("워프시 시작움직임시간", "")]
    public float m_ShipWarpPointStartTime = 1;
    [HelpAttribute("워프시 종료움직임시간", "")]
    public float m_ShipWarpPointEndTime = 1;
}

/// <summary>
/// m_BulletLimitFireHeight has the same default as InGameCommonData.m_EnemyBulletFireHeight, but
/// the two are separate, and changing one leaves the other as it is.
/// </summary>
[System.Serializable]
public class Data_Design_Enemy
{
    [HelpAttribute("총알 발사제한 각도", "총알")]
    public float m_BulletLimitAngle = 30;
    [HelpAttribute("총알 발사제한 높이", "")]
    public float m_BulletLimitFireHeight = -1.5f;

    [HelpAttribute("포메이션 도착시 회전시간", "움직임")]
    public float m_RotateMoveTime = 1;

    [HelpAttribute("총알 피격시 번쩍이는 이펙트 시간", "피격")]
    public float m_HitEffectTime = 0.5f;

    [HelpAttribute("총알 피격후 파괴시 보너스 점수 받는 높이", "")]
    public float m_HitBonusScoreHeight = -3f;

    [HelpAttribute(" 개인패턴 시작 원 반지름 ", "개인패턴")]
    public float m_PrivateStartRadius = 1f;

    [HelpAttribute(" 개인패턴 시작 회전 횟수 ", "")]
    public float m_PrivateStartRountCount = 1;

    [HelpAttribute(" 개인패턴 시작 회전 반경", "")]
    public float m_PrivateStartAngleHalf = 2;
}

/// <summary>
/// Each of the three patterns has a radius, a RountCount and an AngleHalf; only their defaults
/// differ, AngleHalf being 2, 1 and 4.
/// </summary>
[System.Serializable]
public class Data_Design_Blowfly
{

    [HelpAttribute("패턴1 원 반지름 ", "Blowfly")]
    public float m_Pattern1_Radius = 3f;

    [HelpAttribute("패턴1 회전 횟수 ", "")]
    public float m_Pattern1_RountCount = 1;

    [HelpAttribute("패턴1 회전 반경", "")]
    public float m_Pattern1_AngleHalf = 2;


    [HelpAttribute("패턴2 원 반지름 ", "")]
    public float m_Pattern2_Radius = 3f;

    [HelpAttribute("패턴2 회전 횟수 ", "")]
    public float m_Pattern2_RountCount = 1;

    [HelpAttribute("패턴2 회전 반경", "")]
    public float m_Pattern2_AngleHalf = 1;


    [HelpAttribute("패턴3 원 반지름 ", "")]
    public float m_Pattern3_Radius = 3f;

    [HelpAttribute("패턴3 회전 횟수 ", "")]
    public float m_Pattern3_RountCount = 1;

    [HelpAttribute("패턴3 회전 반경", "")]
    public float m_Pattern3_AngleHalf = 4;
}

[System.Serializable]
public class Data_Design_Bug
{
    [HelpAttribute("패턴1 진자움직임 원 반지름 ", "Bug")]
    public float m_Pattern1_Sline_Radius = 2f;
}


/// <summary>
/// Uses Blowfly's radius, count and AngleHalf trio for one pattern, plus a pendulum radius like
/// Bug's.
/// </summary>
[System.Serializable]
public class Data_Design_Beetle
{

    [HelpAttribute("패턴1 원 반지름 ", "Beetle")]
    public float m_Pattern1_Radius = 3f;

    [HelpAttribute("패턴1 회전 횟수 ", "")]
    public float m_Pattern1_RountCount = 1;

    [HelpAttribute("패턴1 회전 반경", "")]
    public float m_Pattern1_AngleHalf = 1;

    [HelpAttribute("패턴1 진자움직임 원 반지름 ", "")]
    public float m_Pattern1_Sline_Radius = 3f;
}

[System.Serializable]
public class Data_Design_BugKing
{
    [HelpAttribute("패턴1 원 반지름 ", "BugKing")]
    public float m_Pattern1_Radius = 1f;

    [HelpAttribute("패턴1 회전 횟수 ", "")]
    public float m_Pattern1_RountCount = 1;

    [HelpAttribute("패턴1 회전 반경", "")]
    public float m_Pattern1_AngleHalf = 2;

    [HelpAttribute("패턴2 원 반지름 ", "")]
    public float m_Pattern2_Radius = 3f;

    [HelpAttribute("패턴2 회전 횟수 ", "")]
    public float m_Pattern2_RountCount = 1;

    [HelpAttribute("패턴2 회전 반경", "")]
    public float m_Pattern2_AngleHalf = 2;
}

/// <summary>
/// Data_Design_BossAphrodite repeats these field names and defaults, but the classes are
/// independent, so tuning one does not affect the other.
/// </summary>
[System.Serializable]
public class Data_Design_MiddleBoss
{
    [HelpAttribute("등장 시간", "이동")]
    public float m_StartPointMoveTime = 2;   

    [HelpAttribute("IDLE 움직임 시간", "")]
    public float m_IdleMoveTime = 2;
    [HelpAttribute("좌우 움직임 반지름", "")]
    public float m_SideRadius = 3f;
    [HelpAttribute("좌우 움직임 속도", "")]
    public float m_SideMoveSpeed = 1f;


    [HelpAttribute("공격대기시간", "")]
    public float m_AttackReadyTime = 1.5f;
}

/// <summary>
/// Adds circle and Mobius movement, each with its own radius and speed, and a side-movement
/// duration of 10 by default.
/// </summary>
[System.Serializable]
public class Data_Design_BossAphrodite
{
    [HelpAttribute("등장 시간", "이동")]
    public float m_StartPointMoveTime = 2;

    [HelpAttribute("IDLE 이동 시간", "")]
    public float m_IdleMoveTime = 2;
    [HelpAttribute("원 이동 반지름", "")]
    public float m_CircleRadius = 3f;
    [HelpAttribute("원 이동 속도", "")]
    public float m_CircleMoveSpeed = 3f;

    [HelpAttribute("팔자 이동 반지름", "")]
    public float m_MobiusRadius = 3f;
    [HelpAttribute("팔자 이동 속도", "")]
    public float m_MobiusMoveSpeed = 3f;

    [HelpAttribute("좌우 이동 반지름", "")]
    public float m_SideRadius = 3f;
    [HelpAttribute("좌우 움직임 속도", "")]
    public float m_SideMoveSpeed = 1f;

    [HelpAttribute("좌우 이동 시간", "")]
    public float m_SideMoveTime = 10f;

    [HelpAttribute("공격대기시간", "")]
    public float m_AttackReadyTime = 1.5f;
}
