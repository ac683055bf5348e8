// Plain stand-in for unity-webview's WebViewObject: there is no web view here; it keeps the URL it was given, its margins and its visibility.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public string Url { get; private set; }
    public bool Visibility { get; private set; }
    public int MarginLeft { get; private set; }
    public int MarginTop { get; private set; }
    public int MarginRight { get; private set; }
    public int MarginBottom { get; private set; }

    public void Init(Action<string> p_OnMessage = null, bool p_Transparent = false, string p_UserAgent = "", Action<string> p_OnError = null,
        Action<string> p_OnLoaded = null, bool p_EnableWKWebView = false)
    {
    }

    public void LoadURL(string p_Url)
    {
        Debug.Log("WebViewObject.LoadURL: " + p_Url);
        Url = p_Url;
    }

    public void SetMargins(int p_Left, int p_Top, int p_Right, int p_Bottom)
    {
        MarginLeft = p_Left;
        MarginTop = p_Top;
        MarginRight = p_Right;
        MarginBottom = p_Bottom;
    }

    public void SetVisibility(bool p_Visibility)
    {
        Visibility = p_Visibility;
    }
}
