/// <summary>
/// Holds a selection flag and one wing entry; Init resets the flag to 0 and both wing references to
/// null.
/// </summary>
public struct SelectTuningWing
{
    public int m_IsSelect;

    public DeckWingData m_WingData;

    public void Init()
    {
        m_IsSelect = 0;

        m_WingData.m_Data = null;
        m_WingData.m_Info = null;
    }
}
