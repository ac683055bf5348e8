/*
 * Loads the scene named SceneName after Delay seconds, first switching the display to full screen
 * at a width picked from the current one while keeping the aspect ratio.
 */
using UnityEngine;
using ax.util;
using CYNOVIA.Common.Utils;
using UnityEngine.SceneManagement;

public class LoadSceneName : MonoBehaviour
{
	public string SceneName;
	public float Delay;
	void Start()
	{
		Resolution[] resolutions = Screen.resolutions;
		float v_ScreenHeight = (float)Screen.height / (float)Screen.width;

		int v_ScreenWidth = 1280;
		// Widths over 1024 become 1280, exactly 1024 stays 1024, and smaller widths are kept, so a
		// 1080x1920 screen becomes 1280x2275.
		if (Screen.width <= 1024) {
			v_ScreenWidth = 1024;
		}
		if (Screen.width < 1024) {
			v_ScreenWidth = Screen.width;
		}

		Screen.SetResolution(v_ScreenWidth, (int)(v_ScreenWidth * v_ScreenHeight), true);
		resolutions = Screen.resolutions;
		Invoke("LoadSceneDelay",Delay);
	}
	void LoadSceneDelay()
	{
		Debug.Log("LoadSceneDelay LoadSceneName");

		SceneManager.LoadScene(SceneName);
	}
 }
