using UnityEngine;

/// <summary>
/// Deck 3D Ship Object
/// </summary>
public class DeckObjectShip : MonoBehaviour
{
    #region public serialize
    /// <summary>
    /// Each entry is switched on for the combined look and off for the basic look. Every entry gets
    /// the same flag.
    /// </summary>
    public GameObject[] m_PartsObjectArr;   // 합체, 기본 상태에 따른 Parts 파일
    #endregion

    #region transform
    private Transform m_Transform;
    /// <summary>
    /// Caches the component's transform on first read. Anything assigned through the setter is
    /// returned from then on.
    /// </summary>
    public Transform m_Trans
    {
        get
        {
            if (m_Transform == null) m_Transform = transform;
            return m_Transform;
        }
        set { m_Transform = value; }
    }
    #endregion

    #region GameObject
    private GameObject m_Gameobject;
    /// <summary>
    /// Caches gameObject on first read in the same way as m_Trans.
    /// </summary>
    public GameObject m_GO
    {
        get {
            if (m_Gameobject == null) m_Gameobject = gameObject;
            return m_Gameobject; }
        set { m_Gameobject = value; }
    }
    #endregion

    #region private
    /// <summary>
    /// Mirrors the active state last given to m_PartsObjectArr. true means combined.
    /// </summary>
    private bool m_IsCombi = false;
    #endregion

    #region unity function
    // m_PartsObjectArr Active 제어
    private void OnEnable()
    {
        // Every enable resets to combined, so an object taken back from a pool never keeps the
        // basic state it was released in.
        m_IsCombi = true;
        SetCombiObjects(m_IsCombi);
    }
    #endregion

    /// <summary>
    /// 현재 상태는 : m_PartsObjectArr Active 여부. 
    /// </summary>
    /// <returns>true : Combine, false : Basic</returns>
    public bool GetDeckObjectShipState()
    {
        return m_IsCombi;
    }
    
    /// <summary>
    /// 기본 / 합체 상태 변경
    /// </summary>
    public void ChangeDeckObjectShip()
    {
        // Flips between combined and basic. Two calls return to the starting state.
        m_IsCombi = !m_IsCombi;
        SetCombiObjects(m_IsCombi);
    }
    
    /// <summary>
    /// MP01_Parts / MP01_Parts_Combi 제어
    /// </summary>
    /// <param name="p_Active">true : Combi Object Active On, false : Basic Object Active On</param>
    private void SetCombiObjects(bool p_Active)
    {
        // An empty array leaves nothing to switch, but m_IsCombi still changes.
        for (int i = 0; i < m_PartsObjectArr.Length; i++)
        {
            m_PartsObjectArr[i].SetActive(p_Active);
        }
    }
}
