/*
 * On Android and iOS, shows a notice web page in a full-screen WebViewObject created at awake. The
 * page can close it by sending the message "Exit", and holding Escape, the Android back key, hides
 * it too. On other platforms no web view is created, and SetPopupNotice does nothing.
 */
using UnityEngine;

public class UIPopupNotice : UiBaseObject<UIPopupNotice>
{
    private WebViewObject m_WebViewObject = null;

	protected override void _Awake()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			m_WebViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
			// The first callback handles messages from the page; only "Exit" is acted on.
			m_WebViewObject.Init((msg) =>
			{
				if (Equals(msg, "Exit"))
				{
					OnExitButtonClick();
				}
			}, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53",
			(msg) =>
			{
			},
			(msg) =>
			{
			}, true);
			m_WebViewObject.SetMargins(0, 0, 0, 0);
		}
	}

	/// <summary>
	/// Destroys the web view component and drops the reference.
	/// </summary>
	protected override void __Destroy()
	{
		Destroy(m_WebViewObject);
		m_WebViewObject = null;
	}

	public void SetPopupNotice(string p_URL)
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SetURL(p_URL);
			m_WebViewObject.SetVisibility(true);
		}
	}

	public	void SetURL(string p_URL)
	{
		m_WebViewObject.LoadURL(p_URL);
	}

	public void OnExitButtonClick()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			m_WebViewObject.SetVisibility(false);
	}

	/// <summary>
	/// Runs every frame while Escape is held, hiding the web view each time.
	/// </summary>
	void Update()
	{
		// Android 인풋 백버튼 적용
		if( Input.GetKey(KeyCode.Escape ) == true )
			OnExitButtonClick();
	}
}
