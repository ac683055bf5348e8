// Stand-in for the UIDraggablePanel2 list add-on of NGUI: a panel that makes one list item per entry
// from its item template, as its children, and lets the caller fill each item.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIListItem
{
    // The item's GameObject, a copy of the template.
    public GameObject Target;
}

public class UIDraggablePanel2 : MonoBehaviour
{
    // The list item prefab, set in the inspector; when unset, the panel's first child is the template.
    public GameObject ItemTemplate;

    public List<UIListItem> List = new List<UIListItem>();

    Action<UIListItem, int> m_Callback;
    bool m_StartKept;
    Vector3 m_StartPosition;
    Vector2 m_StartClipOffset;

    // Makes count items from the template and calls the callback for each index.
    public void Init(int count, Action<UIListItem, int> callback, bool resetPosition)
    {
        RemoveAll();
        m_Callback = callback;

        GameObject template = ItemTemplate;
        if (template == null && transform.childCount > 0) template = transform.GetChild(0).gameObject;
        // A template inside the panel is not an item itself.
        if (template.transform.parent == transform) template.SetActive(false);

        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(template, transform);
            go.name = template.name + "_" + i;
            go.SetActive(true);
            UIListItem item = new UIListItem();
            item.Target = go;
            List.Add(item);
        }

        if (resetPosition) ResetPosition();

        for (int i = 0; i < List.Count; i++)
        {
            m_Callback(List[i], i);
        }
    }

    public void RemoveAll()
    {
        foreach (UIListItem item in List)
        {
            Destroy(item.Target);
        }
        List.Clear();
    }

    // Back to the top of the list, every item filled again from the caller's data.
    public void ResetValue()
    {
        ResetPosition();
        if (m_Callback == null) return;
        for (int i = 0; i < List.Count; i++)
        {
            m_Callback(List[i], i);
        }
    }

    // The scroll position: the panel's place and clip offset as they were when the list was first made.
    void ResetPosition()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (!m_StartKept)
        {
            m_StartKept = true;
            m_StartPosition = transform.localPosition;
            if (panel != null) m_StartClipOffset = panel.clipOffset;
        }
        transform.localPosition = m_StartPosition;
        if (panel != null) panel.clipOffset = m_StartClipOffset;
    }
}
