using UnityEngine;
using System;

/// <summary>
/// Base for deck inventory rows. Each virtual handler is a no-op that a row type overrides as
/// needed.
/// </summary>
public class DeckInvenItem : cUIScrollListBase
{
    public GameObject m_DeckUseObject;
    public UISprite m_DeckSprite;
    public UISprite m_DeckItemSprite;

    public UISprite m_DeckNewSprite;
    public UISprite m_DeckSelectSprite;

    public UILabel m_DeckInfoLabel;
    public UILabel m_DeckUpgradeLabel;

    public GameObject m_DeckInfoButton;

    public bool m_DeckSelect = false;

    protected DateTime m_CreateTime;
    protected TimeSpan m_TimeSpan;

    protected MachineEventType m_EventType;

    /// <summary>
    /// Markers start hidden and unselected until a subclass binds data and sets them.
    /// </summary>
    void Awake()
    {
        m_DeckUseObject.SetActive(false);

        m_DeckNewSprite.enabled = false;
        m_DeckSelectSprite.enabled = false;

        m_DeckSelect = false;
    }

    protected virtual void _Awake()
    {

    }

    /// <summary>
    /// 덱 선택.
    /// </summary>
    public virtual void OnDeckSelectButtonClick()
    {
    }

    /// <summary>
    /// 덱 강화.
    /// </summary>
    public virtual void OnDeckUpgradeButtonClick()
    {

    }

    /// <summary>
    /// 정보 버튼.
    /// </summary>
    public virtual void OnInfoButtonClick()
    {

    }

    /// <summary>
    /// 덱 만렙 보상 받기버튼 클릭.
    /// </summary>
    public virtual void OnDeckMaxLevelRewardButtonClick()
    {

    }

    /// <summary>
    /// 이벤트 상품 구매 버튼 클릭.
    /// </summary>
    public virtual void OnDeckEventItemBuyButtonClick()
    {

    }
}
