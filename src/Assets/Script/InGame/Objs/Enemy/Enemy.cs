/*
 * Base component for enemies: it keeps stats, state enums and coroutines, and subclasses supply
 * movement, attacks and death through the virtual hooks. InitEnemy prepares an instance for each
 * use: it sums the table row with the extra values, clamps them, takes the next sequence number,
 * rebuilds the bullet list through SetEnemyBullet and restarts FSM_MoveRoutine. AttackRoutine runs
 * _AttackRoutine with the current delay and probability. BulletFire and BulletFireCondition decide
 * whether a volley goes out, and GetScore turns a kill into points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using CYNOVIA.Common.Utils;

public class Enemy : MonoBehaviour
{
    private Transform m_Transform;
    public Transform m_Trans
    {
        get
        {
            if (m_Transform == null)
            {
                m_Transform = transform;
            }
            return m_Transform;
        }
        set
        {
            this.m_Transform = value;
        }
    }

    private GameObject m_Gameobject;
    public GameObject m_GO
    {
        get
        {
            if (m_Gameobject == null)
            {
                m_Gameobject = gameObject;
            }
            return m_Gameobject;
        }
        set
        {
            this.m_Gameobject = value;
        }
    }


    public Transform m_RotObj;
    public Transform[] m_BulletPoint;
    /// <summary>
    /// Shot components of this enemy; SetEnemyBullet returns them to BulletPoolManager before they
    /// are rebuilt.
    /// </summary>
    protected List<UbhBaseShot> m_BulletList = new List<UbhBaseShot>();

    public int m_HP;
    /// <summary>
    /// Static, so every enemy shares one value, which holds the clamped move speed of whichever
    /// enemy last ran InitEnemy.
    /// </summary>
    protected static float m_PreSpeed;
    public float m_MoveSpeed;
    public float m_BulletSpeed;
    public float m_BulletDelay;
    /// <summary>
    /// Chance in percent that BulletFire shoots; InitEnemy caps it at 100.
    /// </summary>
    public int m_PattenProbability;
    public int m_PatternAttack;
    public int m_BulletDamege;


    protected AnimatorController m_AnimatorController;
    public AnimatorController AnimatorController
    {
        get
        {
            return m_AnimatorController;
        }
    }

    protected string m_BaseBulletTriggerName;

    private int m_Sequence;
    public int Seq
    {
        get
        {
            return m_Sequence;
        }
    }

    protected string m_ExplosionEffectName;
    protected readonly string m_HitEffectName = "Fx_Burst";

    protected table_Enemy_Info m_Enemy_Info;

    private Enemy_State m_State;
    public Enemy_State State
    {
        get
        {
            return m_State;
        }
        set
        {
            m_State = value;
        }
    }
    protected bool m_IsMove;
    protected Enemy_Move_States m_M_States;
    public Enemy_Move_States M_States
    {
        get
        {
            return m_M_States;
        }
        set
        {
            m_M_States = value;
        }
    }
    private Enemy_Attack_States m_A_States;
    public Enemy_Attack_States A_States
    {
        get
        {
            return m_A_States;
        }
        set
        {
            m_A_States = value;
        }
    }

    private Transform m_FormationTrans;
    public Transform FormationTrans
    {
        get
        {
            return m_FormationTrans;
        }
    }


    protected IEnumerator m_MoveRoutine;

    protected PatternEvent m_PatternEvent;
    private bool m_PrivatePatternLoop;
    public bool PatternLoop
    {
        get
        {
            return m_PrivatePatternLoop;
        }
    }
    private bool m_PrivatePatternActive;
    public bool PrivatePatternActive
    {
        get
        {
            return m_PrivatePatternActive;
        }
        set
        {
            m_PrivatePatternActive = value;

        }
    }

    private IEnumerator m_AttackRoutine;

    protected EffectSystem m_Effect;

    public Renderer m_Renderer;


    /// <summary>
    /// InitEnemy calls Pause on this controller, so the component has to be on the same GameObject.
    /// </summary>
    void Awake()
    {
        m_AnimatorController = GetComponent<AnimatorController>();
    }

    void OnEnable()
    {
        _OnEnable();
    }

    protected virtual void _OnEnable()
    {

    }

    void OnDisable()
    {
        if (m_MoveRoutine != null)
        {
            StopCoroutine(m_MoveRoutine);
        }
        _OnDisable();
    }

    protected virtual void _OnDisable()
    {

    }

    /// <summary>
    /// Writes p_End directly into the active flag, so passing true marks the pattern as active.
    /// </summary>
    public void SetPrivatePatternEnd(bool p_End)
    {
        m_PrivatePatternActive = p_End;
    }
    public void SetPrivatePatternLoop(bool p_Loop)
    {
        m_PrivatePatternLoop = p_Loop;
    }


    /// <summary>
    /// table_Enemy_Info 클래스 받아서 처리하느 클래스
    /// </summary>
    /// <param name="p_Info"> 적 정보</param>
    /// <param name="p_AddHP"> 추가 HP</param>
    /// <param name="p_AddSpeed"> 추가 움직이는 속도</param>
    /// <param name="p_AddBulletSpeed"> 추가 총알 속도</param>
    /// <param name="p_AddProbability"> 발사 확률</param>
    /// <param name="p_PatternAttack"> 패턴 공격</param>
    /// <param name="p_AddBulletDelay"> 추가 발사 딜레이</param>
    public virtual void InitEnemy(table_Enemy_Info p_Info, int p_AddHP = 0, float p_AddSpeed = 0, float p_AddBulletSpeed = 0, int p_AddProbability = 0, int p_PatternAttack = 0, float p_AddBulletDelay = 0)
    {
        m_PrivatePatternLoop = false;

        // Zeroing first makes the following += act as plain assignment, so values from a previous
        // use never carry over.
        m_HP = 0;
        m_MoveSpeed = 0;
        m_BulletSpeed = 0;
        m_PattenProbability = p_AddProbability;
        m_PatternAttack = p_PatternAttack;

        // Post-increment: this enemy gets the current counter value, and the shared counter moves
        // on by one.
        m_Sequence = InGameCommonData.m_EnemySeqCount++;

        m_Enemy_Info = p_Info;

        m_HP += p_Info.HP + p_AddHP;
        // Capped at HPMax: HP 10 plus 5 extra with HPMax 12 gives 12. Move speed and bullet speed
        // are capped the same way.
        m_HP = m_HP >= p_Info.HPMax ? p_Info.HPMax : m_HP;

        m_MoveSpeed += p_Info.MoveSpeed + p_AddSpeed;
        m_MoveSpeed = m_MoveSpeed >= p_Info.MoveSpeedMax ? p_Info.MoveSpeedMax : m_MoveSpeed;

        m_PreSpeed = m_MoveSpeed;

        m_BulletSpeed += p_Info.BulletSpeed + p_AddBulletSpeed;
        m_BulletSpeed = m_BulletSpeed >= p_Info.BulletSpeedMax ? p_Info.BulletSpeedMax : m_BulletSpeed;

        m_BulletDelay = p_Info.BulletDelay + p_AddBulletDelay;

        // Here the table's BulletDelayMax acts as a floor: 0.5 + (-0.2) = 0.3 with BulletDelayMax
        // 0.4 becomes 0.4, and a value equal to it stays.
        m_BulletDelay = m_BulletDelay <= p_Info.BulletDelayMax ? p_Info.BulletDelayMax : m_BulletDelay;

        // Only an upper cap; a negative value passes through and makes BulletFire never shoot.
        m_PattenProbability = m_PattenProbability > 100 ? 100 : m_PattenProbability;

        // Set before SetEnemyBullet, so bullets left from the previous use are released under the
        // new table row's prefab name.
        m_BaseBulletTriggerName = p_Info.PrefabsName;

        m_ExplosionEffectName = p_Info.ExplosionEffect;

        m_BulletDamege = p_Info.BulletPower;

        m_M_States = Enemy_Move_States.NONE;

        m_A_States = Enemy_Attack_States.NONE;

        m_State = Enemy_State.NONE;

        BulletTriggerData v_Data = new BulletTriggerData(1, m_BulletSpeed, 0, 0, 0, 0);

        SetEnemyBullet(m_BulletPoint, v_Data);

        m_AnimatorController.Pause(false);
        m_IsMove = true;

        // The routine is cleared before the null check, so a new FSM_MoveRoutine always starts.
        if (m_MoveRoutine != null)
        {
            StopCoroutine(m_MoveRoutine);
            m_MoveRoutine = null;
        }
        if (m_MoveRoutine == null)
        {
            m_MoveRoutine = FSM_MoveRoutine();
            StartCoroutine(m_MoveRoutine);
        }
        
        // Resets the material's _MultColor to black on each initialisation.
        m_Renderer.material.SetColor("_MultColor", Color.black);
    }

    /// <summary>
    /// 적의 기본 총알 셋팅함수
    /// 적마다 조금씩 쏘는 방식이 다르니까 virtual 화
    /// </summary>
    /// <param name="p_PosList"></param>
    /// <param name="p_TriggerData"></param>
    public virtual void SetEnemyBullet(Transform[] p_PosList, BulletTriggerData p_TriggerData)
    {
        // The base version only releases and clears the list; it adds no new shots.
        for (int i = 0; i < m_BulletList.Count; i++)
        {
            if (m_BulletList[i] != null)
            {
                BulletPoolManager.instance.Relese_Pool_Object(m_BaseBulletTriggerName, m_BulletList[i]);
            }
        }
        m_BulletList.Clear();
    }

    /// <summary>
    /// The base version waits one frame and ends; subclasses supply the real attack loop.
    /// </summary>
    protected virtual IEnumerator _AttackRoutine(float p_DelayT = 0, int p_Probability = 0)
    {
        yield return null;
    }

    public void StopAttackRoutine()
    {
        if (m_AttackRoutine != null)
        {
            StopCoroutine(m_AttackRoutine);
            m_AttackRoutine = null;
        }

    }
    public void AttackRoutine()
    {

        if (m_AttackRoutine != null)
        {
            StopCoroutine(m_AttackRoutine);
        }
        // Delay and probability are read at this point, so later changes to m_BulletDelay or
        // m_PattenProbability need another AttackRoutine call.
        m_AttackRoutine = _AttackRoutine(m_BulletDelay, m_PattenProbability);
        StartCoroutine(m_AttackRoutine);
    }


    /// <summary>
    ///미리 정해진 위치에서 총알 관리
    /// </summary>
    /// <param name="p_Probability"></param>
    protected virtual void BulletFire(int p_Probability)
    {
        // The integer Random.Range excludes its maximum, so the roll runs from 1 to 99. A
        // probability of 30 fires on 30 of 99 rolls, and 99 or more always fires.
        int v_Percent = UnityEngine.Random.Range(1, 100);
        if (v_Percent <= p_Probability)
        {
            for (int i = 0; i < m_BulletList.Count; i++)
            {
                m_BulletList[i].Shot(0, 0);
            }
        }
    }

    /// <summary>
    /// Scratch fields that BulletFireCondition reuses on each call.
    /// </summary>
    Ship v_Ship;
    float v_Angle;
    protected bool BulletFireCondition()
    {
        v_Ship = InGameManager.instance.MainShip;

        if (v_Ship == null)
        {
            return false;
        }

        // Refuses to fire while the enemy is below the player ship.
        if (m_Trans.position.y < v_Ship.m_Trans.position.y)
        {
            return false;
        }


        // Angle between the ship's right axis and the direction to the enemy, folded into 0 to 90,
        // so 150 becomes 30. Small values mean the enemy is near the ship's horizontal line, and
        // at or below m_BulletLimitAngle firing is refused.
        v_Angle = Vector3.Angle(v_Ship.m_Trans.right, (m_Trans.position - v_Ship.m_Trans.position).normalized);

        if (v_Angle > 90)
        {
            v_Angle = 180 - v_Angle;
        }

        if (v_Angle <= GallgEnemyDesign.instance.m_EnemyDesign.m_BulletLimitAngle)
        {
            return false;
        }

        if (m_Trans.position.y < GallgEnemyDesign.instance.m_EnemyDesign.m_BulletLimitFireHeight)
        {
            return false;
        }

        return true;
    }

    protected virtual void PrivateMove()
    {

    }

    public virtual void PrivateAction()
    {

    }

    public virtual void SetFormationTrans(Transform p_Trans)
    {
        m_FormationTrans = p_Trans;
    }
    public virtual void SetRandomPrivatePattern()
    {
        m_PrivatePatternActive = true;
    }

    /// <summary>
    /// The base version waits one frame and ends; InitEnemy starts whichever override a subclass
    /// provides.
    /// </summary>
    protected virtual IEnumerator FSM_MoveRoutine()
    {
        yield return null;
    }

    public virtual void Death(int p_Body = 0)
    {

    }
    /// <summary>
    /// Scratch fields that GetScore reuses.
    /// </summary>
    private int v_Score;
    private int m_Increase;
    private UIIngameScore v_UIScore;
    private table_Helper_Info m_Helper_Info;
    /// <summary>
    /// Points are the table score plus the stage's accumulated score, raised by the helper's and
    /// the booster's percentages added together. They are then multiplied by 4 for a kill during
    /// PRIVATE_MOVE below the bonus height. Example: 100 with 10% and 20% gives 100 + 30 = 130, or
    /// 520 with the bonus, which is also shown in a floating score label.
    /// </summary>
    protected virtual void GetScore()
    {
        //점수 획득 판정

        v_Score = m_Enemy_Info.Score + StageManager.instance.m_Accumulate_Score;

        m_Increase = 0;

        m_Helper_Info = InGameDataManager.instance.m_PlayerData.m_HelperInfo;

        if (m_Helper_Info != null)
        {
            m_Increase += m_Helper_Info.ScoreIncrease;
        }
        // A zero or negative booster value adds nothing.
        if (InGameDataManager.instance.m_PlayerData.m_BoosterScore > 0)
        {
            m_Increase += InGameDataManager.instance.m_PlayerData.m_BoosterScore;
        }

        v_Score += Mathf.RoundToInt(v_Score * (m_Increase * 0.01f));

        if (m_M_States == Enemy_Move_States.PRIVATE_MOVE && DeathDistanceCheck())
        {
            v_Score *= 4;

            v_UIScore = UIIngamePoolManager.instance.Get_pool_object<UIIngameScore>("Label_Score");
            v_UIScore.SetPosition(m_Trans.position);
            v_UIScore.SetLabelText(v_Score.ToString());
            v_UIScore.PlayUI();

        }
        InGameDataManager.instance.IngameScoreAdd(v_Score);
    }

    /// <summary>
    /// True when the enemy is below m_HitBonusScoreHeight, the height condition for the score
    /// bonus.
    /// </summary>
    bool DeathDistanceCheck()
    {
        if (m_Trans.position.y < GallgEnemyDesign.instance.m_EnemyDesign.m_HitBonusScoreHeight)
        {
            return true;
        }
        return false;
    }

    public virtual void Freeze(bool p_Freeze, float p_Time = 0)
    {

    }
    public virtual void ClearBulletTarget() { }

    protected virtual void InitMessageManager()
    {
        
    }

    protected void ReleseMessageManager()
    {
        // Passes MessageHandler_Enum to MessageManager.SAFE_RemoveAllReceiver.
        MessageManager.SAFE_RemoveAllReceiver(MessageHandler_Enum);
    }

    protected virtual void MessageHandler_Enum(e_message_manager p_Msg, object p_Obj)
    {
    }

}
