/*
 * Drives the shop screen. Galaxy tabs and money tabs each map the toggle at index i to the scroll
 * at the same index, and switching a toggle on records the current type and rebuilds that scroll.
 * While the screen is enabled, a coroutine shows data_manager's galaxy shop refresh countdown once
 * per tick. When the countdown reaches zero with the init flag set, it clears the flag and sends
 * the time-refresh message. Reflash rebuilds the current galaxy tab and shows a one-time notice
 * for newly opened stage items. The class also plays pooled purchase-success labels and effects.
 */
using CYNOVIA.Common.Utils;
using System.Collections;
using UnityEngine;

public class UIShop : UiBaseObject<UIShop>
{
    /// <summary>
    /// 갤럭시 샵 탭 enum
    /// </summary>
    public enum ShopGalaxyType
    {
        Fighter
        , Wing
        , Helper
        , Etc
    }

    /// <summary>
    /// 추가 상점 탭 enum
    /// </summary>
    public enum ShopMoneyType
    {
        Nitro
        , Bomb
        , Gold
        , Ruby
    }

    /// <summary>
    /// This value is also used as an index into m_ShopGalaxyScroll, so the enum order must match
    /// the order of the toggle and scroll arrays.
    /// </summary>
    public ShopGalaxyType m_ShopGalaxyType;
    private string m_StageOpenTextStr = string.Empty;
    /// <summary>
    /// Holds the index of the last money tab switched on, in the same order as m_ShopMoneyToggleArr
    /// and m_ShopMoneyScroll.
    /// </summary>
    private ShopMoneyType m_ShopMoneyType;
    /// <summary>
    /// Kept so that OnDisable, and any restart in ShopDataInitRefresh, can stop the running
    /// countdown; it is null when no countdown is running.
    /// </summary>
    private IEnumerator m_ShopInitTimeRoutine; //상점 갱신 타임체크

    private StageOpenNumber m_StageOpenNumber;

    public UIButton m_ShopGalaxyChangeButton; //아이템 교체 버튼
    public UILabel m_ShopGalaxyChangeTimeLabel; //갤럭시샵 아이템 갱신시간

    public UIToggle[] m_ShopGalaxyToggleArr; //상점 탭 버튼 객체
    public UIShopGalaxyScroll[] m_ShopGalaxyScroll; //상점 탭 스크롤 객체

    public UIToggle[] m_ShopMoneyToggleArr; //머니 구매 탭 버튼 객체
    public UIShopGalaxyScroll[] m_ShopMoneyScroll; //머니 구매 탭 스크롤 객체

    private UIShopSuccessItem m_SuccessAction;

    private UIEffectSystem m_UIEffect;
    private string m_UIEffectName;

    #region 상속 Monobehavior
    protected override void __Awake()
    {
        base.__Awake();
    }

    protected override void __Destroy()
    {
        base.__Destroy();
    }
    #endregion

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Enable Event
    /// </summary>
    private void OnEnable()
    {
        ShopDataInitRefresh();
    }

    /// <summary>
    /// Disable Event
    /// </summary>
    private void OnDisable()
    {
        // Stops the countdown while the shop is hidden; OnEnable starts a new one from the current
        // remaining time.
        if (m_ShopInitTimeRoutine != null)
        {
            StopCoroutine(m_ShopInitTimeRoutine);
            m_ShopInitTimeRoutine = null;
        }
    }

    public override void Reflash()
    {
        // Only the current galaxy tab is rebuilt here; money tabs are rebuilt only when their
        // toggle changes.
        m_ShopGalaxyScroll[(int)m_ShopGalaxyType].SetShopScroll();
        ShopStageOpenCheck();
    }

    /// <summary>
    /// Reads three local flags, where 1 means newly opened and 2 means already announced. Each flag
    /// found at 1 is set to 2, so it can trigger at most one popup. A later flag overwrites the
    /// text set by an earlier one, so the highest newly opened stage decides the message.
    /// </summary>
    private void ShopStageOpenCheck()
    {
        m_StageOpenNumber = StageOpenNumber.None;
        m_StageOpenTextStr = string.Empty;

        int iStageNumber = 0;

        if (game_local_data.get_local_data_int("StageOpen10") == 1)
        {
            m_StageOpenNumber = StageOpenNumber.Stage5;
            m_StageOpenTextStr = "Contents_Shop_NewItem01";
            iStageNumber = 5;
            game_local_data.set_local_data_int("StageOpen10", 2);
            // If a higher stage was already announced, this notice is dropped. Example:
            // StageOpen10 = 1 and StageOpen30 = 2 sets iStageNumber to 5 and then back to 0, so no
            // popup appears, yet StageOpen10 is still marked 2.
            if (game_local_data.get_local_data_int("StageOpen20") == 2 || game_local_data.get_local_data_int("StageOpen30") == 2)
            {
                iStageNumber = 0;
            }
        }
        if (game_local_data.get_local_data_int("StageOpen20") == 1)
        {
            m_StageOpenNumber = StageOpenNumber.Stage10;
            m_StageOpenTextStr = "Contents_Shop_NewItem02";
            iStageNumber = 10;
            game_local_data.set_local_data_int("StageOpen20", 2);
            if (game_local_data.get_local_data_int("StageOpen30") == 2)
            {
                iStageNumber = 0;
            }
        }
        // No higher stage is checked here, so StageOpen30 = 1 always leaves iStageNumber at 20 and
        // shows the popup.
        if (game_local_data.get_local_data_int("StageOpen30") == 1)
        {
            m_StageOpenNumber = StageOpenNumber.Stage20;
            m_StageOpenTextStr = "Contents_Shop_NewItem03";
            iStageNumber = 20;
            game_local_data.set_local_data_int("StageOpen30", 2);
        }

        // m_StageOpenNumber is set whenever any flag was 1, so iStageNumber > 0 is the check that
        // suppresses the popup in the cases zeroed above.
        if (m_StageOpenNumber != StageOpenNumber.None && iStageNumber > 0)
        {
            UIPopupInfo.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1
                , TextLocalizeManager.instance.GetLocalizeText("Popup_Title_Notice")
                , TextLocalizeManager.instance.GetLocalizeText(m_StageOpenTextStr)
                , () =>
                {
                    data_manager.instance.m_ShopDataInit = false;
                    UIMainMenu.instance.UIShopBadgeCountRefresh(false);
                }
                , null);
        }
    }

    /// <summary>
    /// 갤럭시 샵 데이터 강제 갱신 체크
    /// </summary>
    public void ShopDataInitRefresh()
    {
        // Starts a countdown only when the remaining time is zero or more. Any running countdown
        // is stopped first, so only one coroutine updates the label; this runs on enable and again
        // on regaining focus.
        if (data_manager.instance.m_ShopDataInitTimeSpan.TotalSeconds >= 0)
        {
            if (m_ShopInitTimeRoutine != null)
            {
                StopCoroutine(m_ShopInitTimeRoutine);
            }

            m_ShopInitTimeRoutine = ShopDataInitTimer();
            StartCoroutine(m_ShopInitTimeRoutine);
        }
    }

    /// <summary>
    /// 갤럭시 상점 리플레쉬 타임 출력
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShopDataInitTimer()
    {
        while (true)
        {
            // TimeSpan.Hours leaves out whole days, so a span of 1 day 2 h 3 m 4 s is shown as
            // 02:03:04.
            m_ShopGalaxyChangeTimeLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}"
                , data_manager.instance.m_ShopDataInitTimeSpan.Hours
                , data_manager.instance.m_ShopDataInitTimeSpan.Minutes
                , data_manager.instance.m_ShopDataInitTimeSpan.Seconds);

            // The coroutine ends at zero. The message is sent at most once because m_ShopDataInit
            // is cleared before sending; if the flag is already false, the coroutine ends without
            // a message.
            if (data_manager.instance.m_ShopDataInitTimeSpan.TotalSeconds <= 0)
            {
                if (data_manager.instance.m_ShopDataInit)
                {
                    data_manager.instance.m_ShopDataInit = false;
                    CYNOVIA.Common.Utils.DontDestroySingleton<CYNOVIA.Common.Utils.MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_item_time_refresh, "time", null);
                }
                yield break;
            }

            yield return Yielders.Get(1f);
        }
    }

    /// <summary>
    /// 상점 갤럭시 탭 버튼 변경 OnEvent
    /// </summary>
    public void OnChangedShopGalaxyToggle()
    {
        // UIToggle.current is the toggle that raised this event. The handler also runs when a
        // toggle switches off, so returning on false means only the newly checked toggle rebuilds
        // its tab.
        UIToggle zType = UIToggle.current;

        if (!zType.value)
            return;

        for (int i = 0; i < m_ShopGalaxyToggleArr.Length; i++)
        {
            if (m_ShopGalaxyToggleArr[i] == zType)
            {
                // The loop index is cast to the enum, so the position of a toggle in the array
                // decides which tab type it stands for.
                m_ShopGalaxyType = (ShopGalaxyType)i;
                m_ShopGalaxyScroll[i].SetShopScroll();
            }
        }
    }

    /// <summary>
    /// 상점 머니 탭 버튼 변경 OnEvent
    /// </summary>
    public void OnChangedShopMoneyToggle()
    {
        UIToggle zType = UIToggle.current;

        if (!zType.value)
            return;

        for (int i = 0; i < m_ShopMoneyToggleArr.Length; i++)
        {
            if (m_ShopMoneyToggleArr[i] == zType)
            {
                m_ShopMoneyType = (ShopMoneyType)i;
                m_ShopMoneyScroll[i].SetShopScroll();
            }
        }
    }

    /// <summary>
    /// 상점 아이템 갱신버튼 OnEvent
    /// </summary>
    public void OnNextItemChangeButtonClick()
    {
        TextLocalizeManager textDB = TextLocalizeManager.instance;
        // The same 402 and 10 are passed to the check and to the price popup. The confirm dialog
        // appears only when the check returns 0 or less, and confirming just sends the
        // cash-refresh message; nothing else changes here.
        int iCheck = data_manager.instance.PriceBuyCheckPopup(402, 10, null);

        if (iCheck <= 0)
        {
            UIPopupInfo.instance.SetPopupInfoPrice(UIPopupInfo.PopupInfoType.Button2Price
            , textDB.GetLocalizeText("Shop_Sign_Change")
            , string.Format(textDB.GetLocalizeText("Contents_Notice_ItemChange"), 10)
            , () =>
            {
                DontDestroySingleton<CYNOVIA.Common.Utils.MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_item_cash_refresh, null, null);
            }
            , null
            , 10
            , 402);
        }
    }

    /// <summary>
    /// 머니구매팝업에서 강제 토글 변경
    /// </summary>
    public void ForceShopMoneyToggle(ShopMoneyType p_Type)
    {
        // The index comes straight from the enum value, so m_ShopMoneyToggleArr must have an entry
        // at every ShopMoneyType position.
        m_ShopMoneyToggleArr[(int)p_Type].value = true;
    }

    /// <summary>
    /// 각 상점 스크롤 데이터를 가져옵니다. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="p_Type"></param>
    /// <returns></returns>
    public T GetShopGalaxyScroll<T>(ItemType p_Type) where T : UIShopGalaxyScroll
    {
        // Maps an item type to the tab scroll that holds it. The cast goes through object, so if T
        // does not match the stored scroll's type it throws InvalidCastException. Any item type
        // not listed, such as GOLD, returns null.
        switch (p_Type)
        {
            case ItemType.SHIP:
                return (T)(object)m_ShopGalaxyScroll[(int)ShopGalaxyType.Fighter];
            case ItemType.WING:
                return (T)(object)m_ShopGalaxyScroll[(int)ShopGalaxyType.Wing];
            case ItemType.HELPER:
                return (T)(object)m_ShopGalaxyScroll[(int)ShopGalaxyType.Helper];
            case ItemType.SHIELD:
                return (T)(object)m_ShopGalaxyScroll[(int)ShopGalaxyType.Etc];
            case ItemType.NITRO:
                return (T)(object)m_ShopMoneyScroll[(int)ShopMoneyType.Nitro];
            case ItemType.BOMB:
                return (T)(object)m_ShopMoneyScroll[(int)ShopMoneyType.Bomb];
            default:
                return null;
        }
    }

    /// <summary>
    /// 상점에서 아이템 구매 성공
    /// </summary>
    /// <param name="p_Pos">구매한 아이템 포지션</param>
    public void SuccessBuyAction(Vector3 p_Pos)
    {
        // Each call takes a label from the lobby pool; UIShopSuccessItem returns itself to the
        // pool when its fade finishes.
        m_SuccessAction = UILobbyPoolManager.instance.Get_pool_object("Label_BuySuccess");
        m_SuccessAction.SetLabelText("Common_Buy");
        m_SuccessAction.SetPosition(p_Pos);
        m_SuccessAction.PlayUI();
    }


    public void SuccessMoneyAction(ItemType p_Type, Vector3 p_Pos)
    {
        // Every type other than GOLD, not only ruby, gets the ruby effect.
        if (p_Type == ItemType.GOLD)
        {
            m_UIEffectName = "Fx_BuyGold";
        }
        else
        {
            m_UIEffectName = "Fx_BuyRuby";
        }

        m_UIEffect = UILobbyEffectPoolManager.instance.Get_pool_object(m_UIEffectName);
        m_UIEffect.EffectStart(p_Pos);
    }

    /// <summary>
    /// 앱이 포커싱을 다시 얻으면 (최소화 해제 등) 상점의 시간을 갱신한다.
    /// </summary>
    /// <param name="focus"></param>
    private void OnApplicationFocus(bool focus)
    {
        // Regaining focus restarts the countdown, so the label resumes from data_manager's current
        // remaining time.
        if (focus)
        {
            ShopDataInitRefresh();
        }
    }
}
