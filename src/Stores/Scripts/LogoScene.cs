/*
 * Shows the logo and loads the next scene after Delay seconds. Before showing the logo it turns
 * vsync off, sets the frame rate to 60 and applies the saved music and sfx settings. On the first
 * run only, guarded by GallgUtility.m_SetResolution, it records the original screen size and sets
 * a full-screen resolution with the same aspect ratio.
 */
using System;
using UnityEngine;
using CYNOVIA.Common.Utils;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LogoScene : MonoBehaviour
{
	public string SceneName;
	public float Delay;
	public GameObject m_LogoObject;

	private IEnumerator m_LogoSceneRoutine;

	void Awake ()
	{
		GalaxySoundManager v_Sound = DontDestroySingleton<GalaxySoundManager>.instance;

		// The logo stays hidden until the settings are applied in Start.
		m_LogoObject.SetActive( false );
	}

	void Start ()
	{
		LogoSceneRoutinePlay();
	}

	private void LogoSceneRoutinePlay ()
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		int music = game_local_data.get_local_data_int( Enum.GetName( typeof( GameLocalDataKeyType ), GameLocalDataKeyType.Music ) );
		DontDestroySingleton<GalaxySoundManager>.instance.MusicOnOff( music );

		int sfx = game_local_data.get_local_data_int( Enum.GetName( typeof( GameLocalDataKeyType ), GameLocalDataKeyType.Sfx ) );
		DontDestroySingleton<GalaxySoundManager>.instance.SfxOnOff( sfx );

		if( !GallgUtility.m_SetResolution )
		{
			GallgUtility.m_SetResolution = true;
			// The original size is stored before SetResolution changes what Screen reports.
			GallgUtility.m_OrisinalScreenWidth = Screen.width;
			GallgUtility.m_OrisinalScreenHeight = Screen.height;
			
			Resolution[] resolutions = Screen.resolutions;
			float v_ScreenHeight = (float)Screen.height/(float)Screen.width;

			int v_ScreenWidth = 800;
			// Widths above 800 and below 768 are kept, 768 stays 768, and 769 to 800 become 800,
			// so a 1080x1920 screen stays 1080x1920.
			if ( Screen.width <= 768 ) {
				v_ScreenWidth = 768;
			}
			if ( Screen.width < 768 || Screen.width > 800) {
				v_ScreenWidth = Screen.width;
			}

			GallgUtility.m_ResolutionScreenWidth = v_ScreenWidth;
			GallgUtility.m_ResolutionScreenHeight = (int)(v_ScreenWidth * v_ScreenHeight);

			Screen.SetResolution(v_ScreenWidth, (int)(v_ScreenWidth * v_ScreenHeight), true);
			resolutions = Screen.resolutions;
		}

		m_LogoObject.SetActive( true );
		Invoke( "LoadSceneDelay", Delay );
		
	}

	void LoadSceneDelay()
	{
		SceneManager.LoadScene(SceneName);
	}
}
