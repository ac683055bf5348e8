/// <summary>
/// Holds a selection flag and one ship entry; Init resets the flag to 0 and both ship references to
/// null.
/// </summary>
public struct SelectTuningFighter
{
    public int m_IsSelect;

    public DeckShipData m_ShipData;

    public void Init()
    {
        m_IsSelect = 0;

        m_ShipData.m_Data = null;
        m_ShipData.m_Info = null;
    }
}
