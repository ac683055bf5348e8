using System.Text;
using CYNOVIA.Common.Utils;
using UnityEngine;

/// <summary>
/// UI Deck Item 부모
/// </summary>
public class DeckInventoryItem : MonoBehaviour
{
    #region public
    /// <summary>
    /// Item 타입
    /// </summary>
    public ItemType m_ItemType;
    #endregion

    #region protected
    /// <summary>
    /// 장착할 Deck Index
    /// </summary>
    protected int m_DeckIndex;        
    #endregion

    #region private
    /// <summary>
    /// Shared per item and cleared before each use, so building sprite names makes no new builder
    /// each time.
    /// </summary>
    protected StringBuilder m_StrBuilder = new StringBuilder();
    #endregion

    #region Unity Methods
    /// <summary>
    /// Unity calls this private Awake. Subclasses do their own setup in _Awake instead of hiding
    /// it.
    /// </summary>
    private void Awake()
    {
        _Awake();
    }
    #endregion

    #region Virtual Methods
    protected virtual void _Awake()
    {
    }
    
    /// <summary>
    /// Item 새로고침
    /// </summary>
    public virtual void ItemRefresh()
    {
    }
    
    /// <summary>
    /// Deck 아이템 상점 조작
    /// </summary>
    public virtual void OnSelectButtonClick()
    {
    }
    #endregion
}
