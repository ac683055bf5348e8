using CYNOVIA.Common.Utils;
using UnityEngine;

public class DeckObjects : MonoBehaviour
{
    #region public
    #region serializefield
    /// <summary>
    /// Deck을 화면에 띄우기 위한 Camera.
    /// </summary>
    public Camera m_UIDeck3DCamera;
    
    /// <summary>
    /// Deck Ship 생성 좌표
    /// </summary>
    public Transform m_FighterPoint;
    
    /// <summary>
    /// Deck Wing 생성 좌표
    /// </summary>
    public Transform[] m_WingPoints;
    
    /// <summary>
    /// Deck Helper 생성 좌표
    /// </summary>
    public Transform m_HelperPoint;

    /// <summary>
    /// Ship 합체 / 일반 상태를 변경하는 버튼.
    /// </summary>
    public GameObject m_PreviewButtonObject;
    
    /// <summary>
    /// 합체, 일반 상태를 나타내는 라벨.
    /// </summary>
    public UILabel m_PreviewLabel;
    
    /// <summary>
    /// Ship Light
    /// </summary>
    public Light m_Light;
    #endregion
    #endregion

    #region private
    private DeckObjectShip m_ShipObject;
    /// <summary>
    /// Holds one instance per wing point. m_WingPoints needs at least two entries.
    /// </summary>
    private GameObject[] m_WingObjects = new GameObject[2];
    private GameObject m_HelperObject;
    
    private string m_TempStr = string.Empty;
    #endregion
    

    #region cash
    private DeckShipData m_DeckShipData;
    private DeckWingData m_DeckWingData;
    #endregion
    
    #region Unity Methods
    private void Awake()
    {
        // The light starts off. Nothing here turns it back on.
        m_Light.gameObject.SetActive(false);
    }
    #endregion
 

    #region UI Deck 3D Camera UIDeckCamera On / Off
    /// <summary>
    /// UI Deck 3D Camera On / Off
    /// </summary>
    /// <param name="p_Active">true : Camera On, false : Camera Off</param>
    public void UIDeckCameraOnOff(bool p_Active)
    {
        if (m_UIDeck3DCamera != null)
        {
            m_UIDeck3DCamera.enabled = p_Active;
        }
    }
    #endregion

    #region Set Ship, Wing, Helper Objects
    /// <summary>
    /// DeckObject 3D View Ship 설정
    /// </summary>
    /// <param name="p_DeckShipData">Ship Data</param>
    public void SetShipObject(DeckShipData p_DeckShipData)
    {
        // The argument is cached before the name check, so the cache updates even when no new
        // object is made.
        m_DeckShipData = p_DeckShipData;
        
        // 현재 프리팹과 새로 바꾸고자 하는 파츠가 같다면 생성 하지 않음.
        if (m_ShipObject != null && string.Equals(m_ShipObject.name, m_DeckShipData.m_Info.PrefabName))
        {
            return;
        }
        
        // Any previous ship goes back to its pool before the new one is taken.
        ClearShipObject();
        
        
        m_ShipObject = NormalSingleton<UIDeckShipPoolManager>.instance.Get_pool_object(m_DeckShipData.m_Info.PrefabName);
        // Parent first, then zero the local position, so the ship sits exactly on m_FighterPoint.
        m_ShipObject.m_Trans.parent = m_FighterPoint;
        m_ShipObject.m_Trans.localPosition = Vector3.zero;
        
        
        m_PreviewButtonObject.SetActive(true);
        // A freshly enabled pooled ship starts combined, so the label is refreshed to match.
        PreviewLabelUpdate();
    }

    /// <summary>
    /// DeckObject 3D View Ship 제거
    /// </summary>
    public void ClearShipObject()
    {
        if (m_ShipObject != null)
        {
            // The object's own name is the pool key, so renaming a pooled ship breaks its release.
            NormalSingleton<UIDeckShipPoolManager>.instance.Relese_Pool_Object(m_ShipObject.name, m_ShipObject);
            m_ShipObject = null;
        }

        // With no ship shown there is nothing to toggle, so the preview button hides.
        if (m_PreviewButtonObject.activeSelf)
        {
            m_PreviewButtonObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// DeckObject 3D View Wing 설정
    /// </summary>
    /// <param name="m_Name"> Wing Prefab Name </param>
    public void SetWingObject(string m_Name)
    {
        // Both wings share one name, so checking element 0 is enough.
        if (m_WingObjects[0] != null && string.Equals(m_WingObjects[0].name, m_Name))
        {
            return;
        }
        ClearWingObject();

        for (int i = 0; i < m_WingObjects.Length; i++)
        {
            // Each point gets its own pooled instance of the same prefab.
            m_WingObjects[i] = NormalSingleton<UIDeckWingPoolManager>.instance.Get_pool_object(m_Name);
            m_WingObjects[i].transform.parent = m_WingPoints[i];
            m_WingObjects[i].transform.localPosition = Vector3.zero;
        }
    }
    
    /// <summary>
    /// DeckObject 3D View Wing 제거
    /// </summary>
    public void ClearWingObject()
    {
        // Both wings are set together, so element 0 being empty means element 1 is empty too.
        if (m_WingObjects[0] != null)
        {
            for (int i = 0; i < m_WingObjects.Length; i++)
            {
                NormalSingleton<UIDeckWingPoolManager>.instance.Relese_Pool_Object(m_WingObjects[i].name, m_WingObjects[i]);
                m_WingObjects[i] = null;
            }
        }
    }
    
    /// <summary>
    /// DeckObject 3D View Helper 설정
    /// </summary>
    /// <param name="m_Name"> Helper Prefab Name </param>
    public void SetHelperObject(string m_Name)
    {
        // Skips the swap when the shown helper already has this name, which is also its pool key.
        if (m_HelperObject != null && string.Equals(m_HelperObject.name, m_Name))
        {
            return;
        }
        ClearHelperObject();
        
        m_HelperObject = NormalSingleton<UIDeckHelperPoolManager>.instance.Get_pool_object(m_Name);
        m_HelperObject.transform.parent = m_HelperPoint;
        m_HelperObject.transform.localPosition = Vector3.zero;
    }
    
    /// <summary>
    /// DeckObject 3D View Helper 제거
    /// </summary>
    public void ClearHelperObject()
    {
        if (m_HelperObject != null)
        {
            NormalSingleton<UIDeckHelperPoolManager>.instance.Relese_Pool_Object(m_HelperObject.name, m_HelperObject);
            m_HelperObject = null;
        }        
    }
    #endregion


    
    #region DeckObject Ship Preview Button Methods
    private void PreviewLabelUpdate()
    {
        // The label names the state a click switches to. While combined, it shows the basic text.
        m_TempStr = m_ShipObject.GetDeckObjectShipState() ? "Deck_Btn_Basic" : "Deck_Btn_Combined";
        m_PreviewLabel.text = TextLocalizeManager.instance.GetLocalizeText(m_TempStr);
    }

    /// <summary>
    /// DeckObject PreViewButton Click 이벤트
    /// </summary>
    public void OnPreViewButtonClick()
    {
        // With no ship shown, the click does nothing.
        if (m_ShipObject != null)
        {
            m_ShipObject.ChangeDeckObjectShip();
            PreviewLabelUpdate();
        }
    }
    #endregion
}
