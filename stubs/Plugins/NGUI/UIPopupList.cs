// Stand-in for NGUI's UIPopupList: a drop-down list of texts; choosing one changes value and runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
    // The list whose onChange list is running.
    public static UIPopupList current;

    public List<string> items = new List<string>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string m_Value;

    public string value
    {
        get { return m_Value; }
        set
        {
            if (m_Value == value) return;
            m_Value = value;
            UIPopupList previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    GameObject m_DropDown;

    // A click opens the drop-down list, as NGUI builds it: one label per item, named by its place; clicking one of
    // them chooses it and closes the list.
    void OnClick()
    {
        if (!enabled || m_DropDown != null) return;
        m_DropDown = new GameObject("Drop-down List");
        m_DropDown.transform.SetParent(transform, false);
        for (int i = 0; i < items.Count; i++)
        {
            GameObject item = new GameObject(i.ToString());
            item.transform.SetParent(m_DropDown.transform, false);
            item.AddComponent<UILabel>().text = items[i];
            item.AddComponent<UIPopupListItem>().m_List = this;
        }
    }

    internal void Choose(string p_Item)
    {
        Destroy(m_DropDown);
        m_DropDown = null;
        value = p_Item;
    }

    public void AddItem(string text)
    {
        items.Add(text);
    }

    public void Clear()
    {
        items.Clear();
    }
}

// An item label of the open drop-down list.
public class UIPopupListItem : MonoBehaviour
{
    internal UIPopupList m_List;

    void OnClick()
    {
        m_List.Choose(GetComponent<UILabel>().text);
    }
}
