/*
 * Base for the galaxy lounge shop tabs, where subclasses override SetShopScroll to build and show
 * their list.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class UIShopGalaxyScroll : UIScrollViewObject
{
    public virtual void SetShopScroll()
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
}
