/// <summary>
/// Base for stage kinds, holding the stage's table row, a playing flag, the wave state and the
/// mode; StageSetting, StageStart and EnemyDeath do nothing here and are overridden by subclasses
/// that set up and run enemies.
/// </summary>
public class Stage
{
	protected StageWaveType m_StageWaveType;
	protected StageModeType m_StageModeType;
	protected table_Stage_Info m_Stage_Info;

	public bool m_IsPlaying;

	public StageWaveType _StageWaveType
	{
		get{ return m_StageWaveType; }
		set{ m_StageWaveType = value; }
	}

	public StageModeType StageModeType
	{
		get{ return m_StageModeType; }
		set{ m_StageModeType = value; }
	}

	public Stage (table_Stage_Info p_Info)
	{
		m_Stage_Info = p_Info;
	}

	public virtual void StageSetting ()
	{

	}

	public virtual void StageStart ()
	{

	}

	public virtual void EnemyDeath (Enemy p_Enemy)
	{

	}
}
