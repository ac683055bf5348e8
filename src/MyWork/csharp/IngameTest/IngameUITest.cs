/*
 * Stands in for the in-game UI in tests by listening for the UI stage messages and answering them
 * on timers. A stage check records the stage number and type, and one second later the handler
 * calls itself with stage start. That step waits another second before sending the in-game stage
 * start message. A stage end waits one second and then sends the next-stage message; pause, resume
 * and bonus-end are received but ignored. m_TestUiEnum tracks the step reached.
 */
using System.Text;
using ax.util;
using CYNOVIA.Common.Utils;
using UnityEngine;

public class IngameUITest : MonoBehaviour
{
	public enum IngameUiTestEnum
	{
		None,

		IngameStageCopyThat,
		IngameStageReady,
		IngameStageStart,
		IngameStagePause,
		IngameStageResume,
		IngameStageEnd,
	}

	private IngameUITest.IngameUiTestEnum m_TestUiEnum;

	public int m_StageNumber;

	public StageType m_StageType = StageType.Normal;

	private StringBuilder m_StrBuilder = new StringBuilder();

	GUIStyle guiStyle = new GUIStyle();

	Rect m_Rect;

	private void Awake()
	{
		// This is a 1000 by 150 rect whose top-left corner sits 200 pixels left of and 150 pixels
		// above the screen centre, in GUI coordinates.
		m_Rect = new Rect(new Vector2(Screen.width * 0.5f - 200, Screen.height * 0.5f - 150), new Vector2(1000, 150));
		guiStyle.fontSize = 100; //you can change the font size as you want  
		guiStyle.normal.textColor = Color.white;

		InitMessageManager();
	}

	private void InitMessageManager()
	{
		DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_enum, new e_message_manager[]
		{
			e_message_manager.e_message_inside_axf_ingame_ui_stage_check,
			e_message_manager.e_message_inside_axf_ingame_ui_stage_start,
			e_message_manager.e_message_inside_axf_ingame_ui_stage_pause,
			e_message_manager.e_message_inside_axf_ingame_ui_stage_resume,
			e_message_manager.e_message_inside_axf_ingame_ui_stage_end,
			e_message_manager.e_message_inside_axf_ingame_ui_bonus_stage_end,
		});
	}

	private void release_message_manager()
	{
		MessageManager.SAFE_RemoveAllReceiver(MessageHandler_enum);
	}

	private void MessageHandler_enum(e_message_manager message, object obj)
	{
		switch (message)
		{
			case e_message_manager.e_message_inside_axf_ingame_ui_stage_check:

				mm_axf_ingame_ui_stage l_StageData = new mm_axf_ingame_ui_stage();
				// A null payload leaves a freshly constructed mm_axf_ingame_ui_stage, so its
				// default stage number and type are used.
				if (obj != null)
				{
					l_StageData = obj as mm_axf_ingame_ui_stage;
				}

				m_StageNumber = l_StageData.m_StageNumber;
				m_StageType   = l_StageData.m_StageType;

				m_TestUiEnum = IngameUiTestEnum.IngameStageCopyThat;

				// 테스트용
				AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_seconds(() =>
				{
					// This calls the handler directly rather than sending a message, so only this
					// component sees the start step.
					this.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_stage_start, null);
				}, 1.0f);

				break;

			case e_message_manager.e_message_inside_axf_ingame_ui_stage_start:
				m_TestUiEnum = IngameUiTestEnum.IngameStageReady;
				AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_seconds(() =>
				{
					m_TestUiEnum = IngameUiTestEnum.IngameStageStart;
					DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_axf_ingame_stage_start, null, null);
				}, 1.0f);

				break;
			case e_message_manager.e_message_inside_axf_ingame_ui_stage_pause:
				break;

			case e_message_manager.e_message_inside_axf_ingame_ui_stage_resume:
				break;

			case e_message_manager.e_message_inside_axf_ingame_ui_stage_end:
				m_TestUiEnum = IngameUiTestEnum.IngameStageEnd;
				AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_seconds(() =>
				{
					DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_axf_ingame_next_stage, null, null);
				}, 1.0f);
				break;

			case e_message_manager.e_message_inside_axf_ingame_ui_bonus_stage_end:
				break;
		}
	}
}
