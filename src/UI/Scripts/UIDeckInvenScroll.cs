/*
 * Base for the deck inventory scrolls: it holds the shared sort control and gives subclasses
 * indexed access to the scroll view's list items.
 */
using UnityEngine;

public class UIDeckInvenScroll : UIScrollViewObject
{
    public UIDeckSort m_DectSort;
    public DeckInvenSortType m_SortType;

    public virtual void SetDeckInven()
    {

    }

    void ReFlashList()
    {
        m_ScrollView.ResetValue();
    }

    public override void Reflash()
    {
        base.Reflash();
    }

    public UIListItem GetListIndexItem(int p_Idx)
    {
        return m_ScrollView.List[p_Idx];
    }
}
