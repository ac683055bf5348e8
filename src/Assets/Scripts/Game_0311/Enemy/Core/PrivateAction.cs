/*
 * Defines the single timing and movement steps that an enemy pattern runs one after another. Each
 * step derives from PrivateAction. The owner builds it, calls SetPatternData so it can read the
 * enemy's current position and heading, calls Play to set m_Update, then calls PrivateUpdate each
 * frame until the step clears m_Update itself. Steps act on the shared Enemy, mostly by pointing
 * m_RotObj.up and moving m_Trans by m_MoveSpeed * deltaTime along it. Turn rates come from
 * PrivateMove as move speed divided by a radius, so speed 3 on radius 1.5 turns at 2 radians per
 * second.
 */
using System;
using UnityEngine;
using CYNOVIA.Common.Utils;

/// <summary>
/// 타이머 동작
/// </summary>
public class TimerAction : PrivateAction
{
    /// <summary>
    /// Length in seconds; the step ends once m_Timer goes beyond it.
    /// </summary>
    float m_Time;
    float m_Timer;
    Action m_TimeFunc;

    public TimerAction(Enemy p_Enemy, float p_Time, Action p_TimeFunc) : base(p_Enemy)
    {
        m_Time = p_Time;
        m_TimeFunc = p_TimeFunc;

        // The callback runs once, here when the action is built, not when the time runs out; a
        // null callback is skipped.
        if(m_TimeFunc != null)
        {
            m_TimeFunc();
        }
    }

    public override void PrivateUpdate()
    {
        if(m_Update)
        {
            m_Timer += Time.deltaTime;

            // The comparison is strictly greater, so even with m_Time 0 the step needs one frame
            // with a nonzero deltaTime to finish. m_Timer is only added to here, so a second Play
            // continues from the time already counted.
            if(m_Timer > m_Time)
            {
                m_Update = false;
            }
        }
    }
}

/// <summary>
/// 패턴 초기화
/// </summary>
public class PrivateMove : PrivateAction
{
    /// <summary>
    /// Signed turning rate in radians per second; subclasses use its sign to pick the turn
    /// direction.
    /// </summary>
    protected float m_RotateSpeed;
    protected float m_Radius;

    public PrivateMove(Enemy p_Enemy, float p_Radius) : base(p_Enemy)
    {
        m_Enemy = p_Enemy;
        m_Radius = p_Radius;
        // Angular rate for circling at the enemy's linear speed: speed 3 on radius 1.5 gives 2
        // rad/s. A radius of 0 makes it infinite, or NaN if the speed is also 0.
        m_RotateSpeed = m_Enemy.m_MoveSpeed / m_Radius;
    }

    public override void PrivateUpdate(){ }
}

/// <summary>
/// 원형 이동
/// </summary>
public class CircleMove : PrivateMove
{
    /// <summary>
    /// Chooses how SetPatternData places the centre and which way the enemy turns.
    /// </summary>
    public enum CircleTarget
    {
        FORMATION,
        REVERSE,
        TARGET
    }

    public CircleTarget m_CircleTarget;
    public Vector3 m_center;
    /// <summary>
    /// Seconds in one counted segment of the circle; PrivateUpdate counts m_RoundCount of these
    /// before finishing.
    /// </summary>
    public float m_RotateTime;

    private CircleMoveData m_CircleData;
    private float m_Angle;

    private float m_Timer = 0;
    private int m_Count = 0;
    
    public CircleMove(Enemy p_Enemy, CircleTarget p_CircleTarget, CircleMoveData p_CircleData, Vector3 p_Center) : base(p_Enemy, p_CircleData.m_Radius)
    {
        m_CircleTarget = p_CircleTarget;
        m_CircleData = p_CircleData;
        m_center = p_Center;

        // A full turn takes circumference over speed, and that time is then split by m_AngleHalf.
        // Radius 1 at speed π gives 2 s per turn, so m_AngleHalf 2 makes m_RotateTime 1 s.
        m_RotateTime = 2 * Mathf.PI * m_CircleData.m_Radius / m_Enemy.m_MoveSpeed;
        m_RotateTime /= m_CircleData.m_AngleHalf;
    }

    public override void SetPatternData()
    {
        bool v_direct = false;

        // FORMATION puts the centre one unit further from x = 0 on the enemy's side (enemy x 2
        // gives centre x 3), and REVERSE puts it one unit toward x = 0. The offset is fixed at 1
        // and does not follow m_Radius.
        if (m_CircleTarget == CircleTarget.FORMATION)
        {
            float _offset = 0;
            if (m_Enemy.m_Trans.position.x > 0)
            {
                _offset = 1;
                v_direct = false;
            }
            else
            {
                _offset = -1;
                v_direct = true;
            }

            m_center = m_Enemy.m_Trans.position + new Vector3(_offset, 0, 0);
        }
        else if (m_CircleTarget == CircleTarget.REVERSE)
        {
            float _offset = 0;
            if (m_Enemy.m_Trans.position.x < 0)
            {
                _offset = 1;
                v_direct = false;
            }
            else
            {
                _offset = -1;
                v_direct = true;
            }

            m_center = m_Enemy.m_Trans.position + new Vector3(_offset, 0, 0);
        }
        else
        {
            // TARGET keeps the centre given to the constructor. It keeps a positive rate when the
            // centre is level with or right of the enemy, and a negative one when the centre is to
            // its left.
            if (m_center.x < m_Enemy.m_Trans.position.x)
            {
                v_direct = false;
            }
            else if (m_center.x > m_Enemy.m_Trans.position.x)
            {
                v_direct = true;
            }
            else
            {
                v_direct = true;
            }
        }

        // Multiplying by π/180 turns degrees into radians. The angle is advanced each frame, but
        // the position comes only from heading and speed.
        m_Angle = InGameCommonClass.AngleBetweenVector2(m_center, m_Enemy.m_Trans.position) * Mathf.PI / 180;

        SetCircleVelocity(v_direct);
    }

    /// <summary>
    /// Negates the current rate when false and leaves it when true, so the flip is relative to the
    /// present sign; a second call with false restores the first direction.
    /// </summary>
    public void SetCircleVelocity(bool p_CircleWatch = false)
    {
        m_RotateSpeed = p_CircleWatch ? m_RotateSpeed : -m_RotateSpeed;
    }

    public override void PrivateUpdate()
    {
        if (m_Update)
        {
            m_Angle += m_RotateSpeed * Time.deltaTime;
            m_Timer += Time.deltaTime;

            // Turning the heading by rate * dt and stepping speed * dt forward traces an arc whose
            // radius is speed divided by rate, which is m_Radius.
            Vector3 worldAngle = m_Enemy.m_RotObj.rotation.eulerAngles;
            worldAngle.z += m_RotateSpeed * Mathf.Rad2Deg * Time.deltaTime;
            m_Enemy.m_RotObj.rotation = Quaternion.Euler(worldAngle);
            m_Enemy.m_Trans.position += m_Enemy.m_RotObj.up * m_Enemy.m_MoveSpeed * Time.deltaTime;
            
            if (m_Timer >= m_RotateTime)
            {
                // Subtracting instead of zeroing keeps the overshoot, so segment boundaries do not
                // drift with frame timing.
                m_Timer -= m_RotateTime;

                // With m_RoundCount 3 the step ends after three segments, about 3 * m_RotateTime
                // seconds; a count of 0 or less ends at the first boundary.
                if (++m_Count >= m_CircleData.m_RoundCount)
                {
                    m_Update = false;
                    return;
                }
            }
        }
    }
}

/// <summary>
/// 직선 이동
/// </summary>
public class PlatMove : PrivateMove
{
    public enum PlatTarget
    {
        FORMATION,
        TARGET
    }
    /// <summary>
    /// Direction the heading is blended toward, for example Vector3.down.
    /// </summary>
    public Vector3 m_Velocity;
    public Vector3 m_WarpPoint;
    public PlatTarget m_PlatTarget;

   public PlatMove(Enemy p_Enemy, PlatTarget p_Target, Vector3 p_Velocity, Vector3 p_WarpPoint, float p_Radius) : base(p_Enemy, p_Radius)
    {
        m_PlatTarget = p_Target;
        m_Velocity = p_Velocity;
        m_WarpPoint = p_WarpPoint;
    }

    public override void PrivateUpdate()
    {
        // Blends up toward m_Velocity by deltaTime * rate each frame, which gives an eased turn
        // whose speed comes from the radius passed in. This method does not check m_Update, so the
        // owner stops calling it once m_Update turns false.
        m_Enemy.m_RotObj.up = Vector3.Lerp(m_Enemy.m_RotObj.up, m_Velocity, (Time.deltaTime * m_RotateSpeed));
        m_Enemy.m_Trans.position += m_Enemy.m_RotObj.up * m_Enemy.m_MoveSpeed * Time.deltaTime;

        // Triggers once the enemy's upper edge, taken as half its local y scale above its
        // position, falls below m_BackGroundAreaArr[1].y.
        if (m_Enemy.m_Trans.position.y + m_Enemy.m_Trans.localScale.y * 0.5f < InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[1].y)
        {
            m_Update = false;

            // TARGET keeps the current x and only jumps in y; FORMATION uses the whole stored warp
            // point.
            if(m_PlatTarget == PlatTarget.TARGET)
            {
                m_WarpPoint.x = m_Enemy.m_Trans.position.x;
            }

            m_Enemy.m_Trans.position = m_WarpPoint;
        }
    }
}

/// <summary>
/// S라인 자유곡선이동
/// </summary>
public class SLineMove : PrivateMove
{
    public enum SLineTarget
    {
        FORMATION,
        TARGET
    }
    public float m_RotateTime;

    private SLineMoveData m_SLineData;
    /// <summary>
    /// Phase in radians fed to Mathf.Sin in PrivateUpdate.
    /// </summary>
    private float m_SideMove = 0.5f;
    private SLineTarget m_SLineTarget;
    private bool m_Left;
    private bool m_Loop;

    public SLineMove(Enemy p_Enemy, bool p_Loop, SLineTarget p_SLineTarget, SLineMoveData p_SLineMoveData) : base(p_Enemy, p_SLineMoveData.m_Radius)
    {
        m_SLineData = p_SLineMoveData;

        m_Loop = p_Loop;
        m_SLineTarget = p_SLineTarget;

        m_SideMove = 0.5f;
    }

    /// <summary>
    /// Same sign flip as in CircleMove, applied to both the rate and the phase so that the sweep
    /// starts mirrored.
    /// </summary>
    private void SetCircleVelocity(bool p_CircleWatch = false)
    {
        m_RotateSpeed = p_CircleWatch ? m_RotateSpeed : -m_RotateSpeed;
        m_SideMove = p_CircleWatch ? m_SideMove : -m_SideMove;
    }

    public override void SetPatternData()
    {
        // Vector2.Angle ranges from 0 to 180, so a value above 90 means the heading has a negative
        // x part; that case sets m_Left false.
        float _velocity = Vector2.Angle(m_Enemy.m_RotObj.up, Vector2.right);

        if (_velocity > 90)
        {
            m_Left = false;
        }
        else
        {
            m_Left = true;
        }

        // The phase starts from the heading angle in radians and is capped above at 0.5.
        m_SideMove = InGameCommonClass.AngleBetweenVector2(m_Enemy.m_Trans.position + m_Enemy.m_RotObj.up, m_Enemy.m_Trans.position) * Mathf.PI / 180;

        if (m_SideMove > 0.5f)
            m_SideMove = 0.5f;

        SetCircleVelocity(m_Left);
    }

    public override void PrivateUpdate()
    {
        if (m_Update)
        {
            // Heading x is sin(phase) * m_Radius with y fixed at -1, so the heading always points
            // downward and swings side to side. With radius 3 it ranges between (-3, -1) and (3,
            // -1), and movement uses the unit up read back from the transform. One full swing
            // takes 2π divided by the rate.
            m_Enemy.m_RotObj.up = new Vector2(Mathf.Sin(m_SideMove) * m_SLineData.m_Radius, -1);
            m_SideMove += m_RotateSpeed * Time.deltaTime;
            m_Enemy.m_Trans.position += m_Enemy.m_RotObj.up * m_Enemy.m_MoveSpeed * Time.deltaTime;

            if (m_Enemy.m_Trans.position.y + m_Enemy.m_Trans.localScale.y * 0.5f < InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[1].y)
            {
                // Wraps around: x is kept and y moves to half the y scale above
                // m_BackGroundAreaArr[0].y.
                Vector3 _cur = m_Enemy.m_Trans.position;
                _cur.y = InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[0].y + m_Enemy.m_Trans.localScale.y * 0.5f;

                if (m_SLineTarget == SLineTarget.FORMATION && StageManager.instance.StageLoop == false)
                {
                    _cur.x = m_Enemy.FormationTrans.position.x;
                }

                m_Enemy.m_Trans.position = _cur;

                // While the stage loops, this step never finishes, and the enemy keeps weaving and
                // wrapping.
                if (StageManager.instance.StageLoop == false)
                {
                    m_Update = false;
                }
            }
        }
    }
}

/// <summary>
/// 타겟 이동
/// </summary>
public class TargetMove : PrivateMove
{
    protected Vector3 m_TargetPos;
    protected TargetMoveData m_MoveData;
    protected bool m_Loop;

    private Vector3 v_Dir;
    private Vector3 v_vecRelative;
    private float angle;

    public TargetMove(Enemy p_Enemy, TargetMoveData p_Data, Vector3 p_TargetPos, float p_Radius, bool p_Loop) : base(p_Enemy, p_Radius)
    {
        m_MoveData = p_Data;
        m_TargetPos = p_TargetPos;
        m_Loop = p_Loop;
    }

    public override void PrivateUpdate()
    {
        if (m_Update)
        {
            v_Dir = (m_TargetPos) - m_Enemy.m_Trans.position;
            // Atan2 measures from +x while the enemy faces along local up, hence the 90 degree
            // offset; a target straight to the right gives -90.
            angle = Mathf.Atan2(v_Dir.y, v_Dir.x) * Mathf.Rad2Deg - 90;

            // Closes 20% of the remaining rotation each frame, independent of deltaTime.
            m_Enemy.m_RotObj.rotation = Quaternion.Slerp(m_Enemy.m_RotObj.rotation, Quaternion.AngleAxis(angle, Vector3.forward), 0.2f);

            // Passing through Vector2 drops z, so the position's z becomes 0; MoveTowards never
            // passes the target.
            m_Enemy.m_Trans.position = Vector2.MoveTowards(m_Enemy.m_Trans.position, m_TargetPos, m_Enemy.m_MoveSpeed * Time.deltaTime);

            // Within 0.1 units the step ends. It snaps onto the target only when m_TargetDis is
            // 0.1 or less and the pattern is not looping.
            if(Vector3.Distance(m_Enemy.m_Trans.position, m_TargetPos) <= 0.1f)
            {
                if(m_MoveData.m_TargetDis <= 0.1f && m_Loop==false)
                {
                    m_Enemy.m_Trans.position = m_TargetPos;
                }

                m_Update = false;
            }
        }
    }
}

/// <summary>
/// 타겟 이동2
/// </summary>
public class TargetPosMove : TargetMove
{
    public TargetPosMove(Enemy p_Enemy, TargetMoveData p_Data, Vector3 p_TargetPos, float p_Radius, bool p_Loop) : base(p_Enemy, p_Data, p_TargetPos, p_Radius, p_Loop)
    {
    }

    public override void PrivateUpdate()
    {
        if (m_Update)
        {
            Vector3 _distV3 = m_TargetPos - m_Enemy.m_Trans.position;
            Vector3 _nV3 = _distV3.normalized;

            m_Enemy.m_Trans.position += _nV3 * m_Enemy.m_MoveSpeed * Time.deltaTime;

            // The dot of the remaining vector after the step with the one before it turns negative
            // once the step has gone past the target. For example, a target 0.5 away and a 0.8
            // step leave -0.3 along the line.
            float v_Angle = Vector3.Dot(m_TargetPos - m_Enemy.m_Trans.position, _distV3);

            // Uses the distance before the step, compared squared to avoid a square root. A target
            // at the exact position normalizes to a zero vector, gives sqrMagnitude 0 and ends at
            // once.
            if (_distV3.sqrMagnitude <= m_MoveData.m_TargetDis * m_MoveData.m_TargetDis || v_Angle < 0)
            {
                if (m_MoveData.m_TargetDis <= 0.1f && m_Loop == false)
                {
                    m_Enemy.m_Trans.position = m_TargetPos;
                }

                m_Update = false;
            }
        }
    }
}

/// <summary>
/// 트랜스폼 이동
/// </summary>
public class TargetTransMove : PrivateMove
{
    /// <summary>
    /// Read every frame, so the goal may move.
    /// </summary>
    protected Transform m_TargetTrans;
    protected TargetMoveData m_MoveData;
    protected bool m_Loop;
    float m_Smooth = 5;

    public TargetTransMove(Enemy p_Enemy, TargetMoveData p_Data, Transform p_TargetTrans, float p_Radius, bool p_Loop) : base(p_Enemy, p_Radius)
    {
        m_MoveData = p_Data;
        m_TargetTrans = p_TargetTrans;
        m_Loop = p_Loop;
    }

    public override void PrivateUpdate()
    {
        if (m_Update)
        {
            Vector3 _distV3 = m_TargetTrans.position - m_Enemy.m_Trans.position;
            Vector3 _nV3 = _distV3.normalized;
            float v_Angle = (Mathf.Atan2(_distV3.y, _distV3.x) * Mathf.Rad2Deg) - 90;
            Vector3 euler = Quaternion.AngleAxis(v_Angle, Vector3.forward).eulerAngles;
            euler.x = 0;
            euler.y = 0;
            
            // Eases the heading toward the target by deltaTime * rate and then steps forward, so
            // the path curves instead of heading straight.
            m_Enemy.m_RotObj.up = Vector3.Slerp(m_Enemy.m_RotObj.up, _distV3, Time.deltaTime * m_RotateSpeed);
            m_Enemy.m_Trans.position += m_Enemy.m_RotObj.up * m_Enemy.m_MoveSpeed * Time.deltaTime;

            // In m_RotObj local space, a negative y means the target lies behind the heading and
            // has been passed.
            Vector3 v_TvecPoint = m_Enemy.m_RotObj.InverseTransformPoint(m_TargetTrans.position);

            if (_distV3.sqrMagnitude <= m_MoveData.m_TargetDis * m_MoveData.m_TargetDis || v_TvecPoint.y < 0)
            {
                // When snapping, the enemy is parented to the target with zero local offset, so it
                // moves with that transform from then on.
                if (m_MoveData.m_TargetDis <= 0.1f && m_Loop == false)
                {
                    m_Enemy.m_Trans.position = m_TargetTrans.position;
                    m_Enemy.m_Trans.parent = m_TargetTrans;
                    m_Enemy.m_Trans.localPosition = Vector3.zero;
                }

                m_Update = false;
            }
        }
    }
}

/// <summary>
/// 개별 패턴도는 해당 추상 클래스를 상속 받음
/// </summary>
public abstract class PrivateAction
{
    /// <summary>
    /// Enemy whose m_Trans and m_RotObj the step moves.
    /// </summary>
    protected Enemy m_Enemy;

    /// <summary>
    /// True while the step runs. Play sets it, and the steps clear it in PrivateUpdate when done;
    /// the owner polls it to advance.
    /// </summary>
    public bool m_Update;

    public abstract void PrivateUpdate();

    public PrivateAction(Enemy p_Enemy)
    {
        m_Enemy = p_Enemy;
    }

    public void Play()
    {
        m_Update = true;
    }

    /// <summary>
    /// Hook run before Play so a step can read the enemy's state at the moment it starts; by
    /// default it does nothing.
    /// </summary>
    public virtual void SetPatternData()
    {

    }
}

/// <summary>
/// 개별 패턴에서 방향을 바꿨을 경우
/// </summary>
public class PrivateRotate : PrivateAction
{
    private Vector3 m_TargetVelVec;
    private float m_RotateTime;
    private float m_Timer;
    private float m_Prograss;

    public PrivateRotate(Enemy p_Enemy, Vector3 p_TargetVelVec, float p_RotateTime) : base(p_Enemy)
    {
        m_TargetVelVec = p_TargetVelVec;
        m_RotateTime = p_RotateTime;

        m_Timer = 0;
        m_Prograss = 0;
    }

    public override void PrivateUpdate()
    {
        if (m_Update)
        {
            m_Timer += Time.deltaTime;
            // Progress is elapsed time over duration: with 1.5 s, 0.75 s gives 0.5. A duration of
            // 0 gives infinite progress and ends on the first frame with a nonzero deltaTime.
            m_Prograss = m_Timer / m_RotateTime;
            // Slerps from the current rotation rather than the start, so most of the turn happens
            // early. Slerp clamps t at 1, so the last frame lands exactly on the target. The
            // vector is read as Euler angles in degrees, not as a direction.
            m_Enemy.m_RotObj.rotation = Quaternion.Slerp(m_Enemy.m_RotObj.rotation, Quaternion.Euler(m_TargetVelVec), m_Prograss);

            if (m_Prograss >= 1f)
            {
                m_Update = false;
            }
        }
    }
}
