/*
 * Checks message delivery: Start registers a handler for the test message, pressing 1 sends it,
 * and the handler logs it.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class MessageTest : MonoBehaviour
{
	private void Awake()
	{

	}

	void Start()
	{
		Init_MessageManager();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			// The message is sent with null payload and sender arguments; the handler ignores the
			// payload.
			DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_test_msg, null, null);
		}		
	}

	private void Init_MessageManager()
	{
		DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_Enum, new e_message_manager[] {
			e_message_manager.e_message_test_msg
		});
	}

	private void MessageHandler_Enum(e_message_manager p_Msg, object p_Obj)
	{
		switch (p_Msg)
		{
			case e_message_manager.e_message_test_msg:
				Debug.Log("Test_Msg");
				break;
		}
	}

	private void release_message_manager()
	{
		MessageManager.SAFE_RemoveAllReceiver(MessageHandler_Enum);
	}
}
