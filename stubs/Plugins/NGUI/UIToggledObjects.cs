// Stand-in for NGUI's UIToggledObjects: the objects a toggle shows while it is on. The scenes used it on their tab
// toggles; no script calls it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    void Awake()
    {
        EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle);
    }

    void Start()
    {
        Toggle();
    }

    public void Toggle()
    {
        bool value = GetComponent<UIToggle>().value;
        foreach (GameObject go in activate) go.SetActive(value);
        foreach (GameObject go in deactivate) go.SetActive(!value);
    }
}
