using UnityEngine;
using CYNOVIA.Common.Utils;

/// <summary>
/// Singleton popup for one purchase offer; the caller's action runs only when the buy button is
/// pressed.
/// </summary>
public class UIPopupBuyInfo : UiBaseObject<UIPopupBuyInfo>
{
    // 특정 강종 이름이 보일 곳
    public UILabel m_Label_Info;
    // 특정 강종에 대한 문구가 보이는 곳
    public UILabel m_Label_Message;
    // 상품 구입시 획득할 수 있는 양
    public UILabel m_Label_Gold;
    // 구입하고자 하는 아이템 수량 가격
    public UILabel m_Label_Price;

    // 구매시 획득할 수 있는 상품 이미지
    public UISprite m_Sprite_GetIcon;
    // 구입하고자 하는 아이템 화폐단위
    public UISprite m_Sprite_PriceIcon;

    // 구입모드 동작 버튼
    public UIButton m_BuyButton;
    // 구입 버튼 눌렀을 경우 동작할 액션을 넣어두기 위한 변수
    private System.Action m_BuyAction;

    /// <summary>
    /// Starts hidden, and only SetPopupBuyInfo makes it visible.
    /// </summary>
    protected override void __Awake()
    {
        // 비활성
        m_GO.SetActive(false);
    }

    /// <summary>
    /// 상품 구매 알림창 팝업 보여주기
    /// </summary>
    /// <param name="p_GetIcon">상품 번호</param>
    /// <param name="p_Title">강종명</param>
    /// <param name="p_Message">강종에 대한 문구</param>
    /// <param name="p_GoldMessage">얻는 상품 문구</param>
    /// <param name="p_GetCount">상품 문구에 대응되는 숫자</param>
    /// <param name="p_PriceType">구입 상품 아이콘</param>
    /// <param name="p_PriceCount">구입해야됨 수량 표시</param>
    /// <param name="p_Action">구입 버튼을 눌렀을 때 실행할 액션</param>
    public void SetPopupBuyInfo(string p_GetIcon
                                 , string p_Title = ""
                                 , string p_Message = ""
                                 , string p_GoldMessage = ""
                                 , int p_GetCount = 0
                                 , string p_PriceType = ""
                                 , int p_PriceCount = 0
                                 , System.Action p_Action = null)
    {
        // 텍스트 로컬라이징을 사용하기 위한 선언 변수
        var textLocalize = TextLocalizeManager.instance;

        m_Sprite_GetIcon.spriteName = p_GetIcon;                        // 상품 스프라이트
        m_Label_Info.text = textLocalize.GetLocalizeText(p_Title);      // 강종명
        m_Label_Message.text = textLocalize.GetLocalizeText(p_Message); // 강종 문구
        // The localized text is a format string with a {0} slot for p_GetCount; for example "Get
        // {0} gold" with 500 shows "Get 500 gold".
        m_Label_Gold.text = string.Format(textLocalize.GetLocalizeText(p_GoldMessage), p_GetCount);     // 상품 문구 + 수량
        m_Sprite_PriceIcon.spriteName = p_PriceType;                       // 상품 가격 아이콘
        m_Label_Price.text = p_PriceCount.ToString();                   // 상품 가격

        // Replaces any earlier action, so only the latest caller's action can run. Null is
        // allowed.
        m_BuyAction = p_Action;                                         // 입력받은 액션 넣기.
        m_GO.SetActive(true);                                          // 활성화
    }

    /// <summary>
    /// The popup closes after the action returns. An action that reopens this same popup is
    /// therefore hidden straight away.
    /// </summary>
    public void OnBuyButtonClick()
    {
        if(m_BuyAction != null)
        {
            // 액션 실행
            m_BuyAction();
        }

        // 버튼 눌렀으니 창 끄기
        m_GO.SetActive(false);
    }

    /// <summary>
    /// Closes without running the stored action and without clearing it.
    /// </summary>
    public void OnCancleButtonClick()
    {
        // 창 끄기
        m_GO.SetActive(false);
    }
}
