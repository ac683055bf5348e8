using UnityEngine;
using CYNOVIA.Common.Utils;

/// <summary>
/// 튜닝 화면에서 지미를 가지고 있는 부분.
/// </summary>
public class UITuningSelectedItem : MonoBehaviour
{
    // 튜닝 장비 종류 선택 가지고 있는 부분.
    TuningSelectType m_SelectType = TuningSelectType.None;
    // 선택완료를 표시하는 객체
    public GameObject m_SelectObject;
    // 장비에 대한 sprite 담당 부분
    public UISprite m_MachineSprite;

    // 덱 전투기 정보
    [HideInInspector]
    public DeckShipData m_DeckShipData;
    // 덱에 윙 정보
    [HideInInspector]
    public DeckWingData m_DeckWingData;
    // 데이터 선택을 했는지에 대한 여부
    [HideInInspector]
    public int m_IsSelect = 0;
    // 배열값 저장
    public int m_Index;


    /// <summary>
    /// Slots start blank and unmarked until SetShipItem or SetWingItem runs.
    /// </summary>
    void Awake()
    {
        // 강종 스프라이트 없애기
        m_MachineSprite.spriteName = string.Empty;
        // 선택시 on 마크
        m_SelectObject.SetActive(false);
    }

    /// <summary>
    /// 장비 정보들을 초기화한다.
    /// </summary>
    public void Init()
    {
        // Clears only this on-screen slot. The matching entry in UISynthesis's pick arrays is not
        // touched.
        m_SelectType = TuningSelectType.None;

        // 선택시 on 마크
        ActiveSelectObject(false);

        // 선택된 강종 정보 표시 X
        m_IsSelect = 0;

        // 강종 스프라이트 없애기
        m_MachineSprite.spriteName = string.Empty;

        // 덱 전투기 정보 비움
        m_DeckShipData.m_Data = null;
        m_DeckShipData.m_Info = null;

        // 덱 윙 정보 비움
        m_DeckWingData.m_Data = null;
        m_DeckWingData.m_Info = null;
    }

    /// <summary>
    /// 선택된 df 정보가 있는 경우 덱 아이템 데이터를 보여준다.
    /// </summary>
    public void SetShipItem(SelectTuningFighter p_ShipData)
    {
        // 선택한 전투기 서포터 정보 숫자 할당
        m_IsSelect = p_ShipData.m_IsSelect;

        // 선택된 전투기 서포터가 있는 경우
        if (p_ShipData.m_IsSelect > 0)
        {
            // 종류 타입 지정
            m_SelectType = TuningSelectType.Fighter;
            // DeckShipData << 정보 할당
            m_DeckShipData = p_ShipData.m_ShipData;
            // 전투기 서포터 강종 이미지 스프라이트 지정
            m_MachineSprite.spriteName = m_DeckShipData.m_Info.PrefabName;
        }
        else
        {
            // 강종 스프라이트 없애기
            m_MachineSprite.spriteName = string.Empty;
        }
    }

    /// <summary>
    /// Wing version of SetShipItem. When nothing is picked only the sprite is cleared, and
    /// m_SelectType and the stored data keep their earlier values.
    /// </summary>
    public void SetWingItem(SelectTuningWing p_WingData)
    {
        // 선택한 전투기 서포터 정보 숫자 할당
        m_IsSelect = p_WingData.m_IsSelect;

        // 선택된 전투기 서포터가 있는 경우
        if (p_WingData.m_IsSelect > 0)
        {
            // 종류 타입 지정
            m_SelectType = TuningSelectType.Wing;
            // 덱 윙
            m_DeckWingData = p_WingData.m_WingData;
            // 윙 서포터 강종 이미지 스프라이트 지정
            m_MachineSprite.spriteName = m_DeckWingData.m_Info.PrefabName;
        }
        else
        {
            // 강종 스프라이트 없애기
            m_MachineSprite.spriteName = string.Empty;
        }
    }

    /// <summary>
    /// 특정 NGUI 전투기 서포터 바탕 선택완료 상태를 표시해주는 부분.
    /// </summary>
    /// <param name="p_Active"></param>
    public void ActiveSelectObject(bool p_Active = false)
    {
        // 선택시 on 마크
        m_SelectObject.SetActive(p_Active);
    }

    /// <summary>
    /// 배치되어있는 아이템을 선택해서 제거할때 일어나는 이벤트
    /// </summary>
    public void OnSelectedItemClick()
    {
        // Empty slots ignore clicks. Only the last filled slot can be removed, which is when the
        // state equals m_Index + 1. For example, slot 2 is removable only in state 3, so picks
        // always stay contiguous from slot 0.
        if (m_IsSelect > 0)
        {
            // 마지막으로 선택된 슬롯일 경우에만 뺄 수 있다.
            if ((int)CYNOVIA.Common.Utils.NormalSingleton<UISynthesis>.instance.CurrState == m_Index + 1)
            {

                // 선택된 정보가 있을 경우
                m_IsSelect = 0;   // 선택된 정보가 있을 경우 표시 하지 않게

                // The screen's pick flag is cleared here, so the next count in SelectTab sees one
                // fewer. Emptying slot 0 also clears the header and the type filter.
                if (m_SelectType == TuningSelectType.Fighter)
                {
                    CYNOVIA.Common.Utils.NormalSingleton<UISynthesis>.instance.m_SelectFighterArr[m_Index].m_IsSelect = 0;
                }
                else
                {
                    CYNOVIA.Common.Utils.NormalSingleton<UISynthesis>.instance.m_SelectWingArr[m_Index].m_IsSelect = 0;
                }

                // 첫 배열 빼는 경우
                if (m_Index == 0)
                {
                    // 기체 데이터 지움
                    CYNOVIA.Common.Utils.NormalSingleton<UISynthesis>.instance.HeroDataInit();
                    // 총알 타입 선택지운다
                    CYNOVIA.Common.Utils.NormalSingleton<UISynthesis>.instance.m_SelectBulletType = 0;
                }

                // Reset so a later click on this empty slot is ignored.
                m_SelectType = TuningSelectType.None;

                // 전투기 서포터 비우기
                m_MachineSprite.spriteName = string.Empty;
                // 상태를 이전 상태로 온다.
                CYNOVIA.Common.Utils.NormalSingleton<UISynthesis>.instance.PreState();
            }
            else
            {
                // Any other filled slot only shows a notice, and nothing is removed.
                CYNOVIA.Common.Utils.NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, TextLocalizeManager.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), "차례대로 뺴라고", null, null);
            }
        }
    }
}
