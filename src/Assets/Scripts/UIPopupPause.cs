/*
 * Pause menu that resumes play through the in-game countdown or leaves the game.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class UIPopupPause : UiBaseObject<UIPopupPause>
{
	protected override void __Awake()
	{
		m_GO.SetActive(false);
	}

	public void OpenPopupPause()
    {
		m_GO.SetActive(true);
	}

	// 계속하기 버튼 클릭
	public void OnContinueButtonClick()
	{
		m_GO.SetActive(false);
		NormalSingleton<UiIngameController>.instance.CountDownRoutine();
	}

	// 나가기 버튼 클릭
	public void OnExitButtonClick()
	{
		// Planet mode first records the run as not cleared and paused; every mode then sends the
		// same exit message.
		if( DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.PlanetMode )
		{
			DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_PlanetClear	= false;
			DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_PlanetPause	= true;
			DontDestroySingleton<MessageManager>.instance.SendMsg( e_message_manager.e_message_inside_game_exit, null, null );
		}
		else
		{
			DontDestroySingleton<MessageManager>.instance.SendMsg( e_message_manager.e_message_inside_game_exit, null, null );
		}
	}
}
