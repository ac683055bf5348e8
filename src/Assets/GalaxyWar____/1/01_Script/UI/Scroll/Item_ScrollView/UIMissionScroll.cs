/*
 * Fills the mission scroll view from a list of MissionData, turning each index into one
 * MissionItem.
 */
using UnityEngine;
using System;
using CYNOVIA.Common.Utils;
using System.Collections.Generic;

public class UIMissionScroll : UIScrollViewObject //임무
{
    private List<MissionData> m_MissionDataList = new List<MissionData>();

    public void SetMission(List<MissionData> p_List)
    {
        // Keeps the caller's list reference, and Init gets its Count, so the list must not shrink
        // while the view reads it by index.
        m_MissionDataList = p_List;
        m_ScrollView.Init(m_MissionDataList.Count, Delegate_List, true);
    }

    void ReFlashList()
    {
        m_ScrollView.ResetValue();
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        MissionItem _item = item.Target.GetComponent<MissionItem>();
        _item.SetMissionItem(m_MissionDataList[i]);
    }

    public override void Reflash()
    {
        base.Reflash();
    }
}
