/*
 * Runs the login sequence as a state machine whose property setter triggers an action for each new
 * state, mostly by sending a MessageManager request. _Awake reads a set of DontDestroySingleton
 * instances and resets the state, then Start launches a coroutine that sets Login_Start to begin
 * the chain. Moving past the message-sending states must come from outside, by setting
 * _Login_State again. The coroutine polls every frame, turns the state's enum value into a
 * loading-bar fill and percentage, and ends once Login_Finished is seen.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using CYNOVIA.Common.Utils;

public class LoginSystem : NormalSingleton<LoginSystem>
{
	public Login_User_Type m_Login_User_Type = Login_User_Type.guest;

	private LoginState m_LoginState = LoginState.Login_Ready;

	public LoginState _Login_State
	{
		get
		{
			return m_LoginState
				;
		}
		set
		{
			// The field is stored before CheckLoginState runs, so the progress coroutine sees the
			// new state on its next poll.
			m_LoginState = value;
			CheckLoginState( m_LoginState
				);
		}
	}
	
	public UILabel m_Label_Loading;
	public UILabel m_Label_LoadingText;
	public UISprite m_Sprite_LoadingBar;

	IEnumerator m_Routine;

	/// <summary>
	/// Starts at the enum's zero value, so the first poll updates the bar only if the current state
	/// is not that value.
	/// </summary>
	LoginState m_LoginPreState = new LoginState();
	float m_Prograss = new float();    
	
	protected override void _Awake()
	{
		// 각종 DataManager 클래스를 미리초기화.
		data_manager data_manager = DontDestroySingleton<data_manager>.instance;
		MessageManager message_manager = DontDestroySingleton<MessageManager>.instance;
		TableLoadManager table_load_manager = DontDestroySingleton<TableLoadManager>.instance;
		InGameDataManager in_game_data_manager = DontDestroySingleton<InGameDataManager>.instance;
		PatternManager pattern_manager = DontDestroySingleton<PatternManager>.instance;
		FormationManager formation_manager = DontDestroySingleton<FormationManager>.instance;
		ServerManager server_manager = DontDestroySingleton<ServerManager>.instance;
		UnityAdsManager unity_ads_manager = DontDestroySingleton<UnityAdsManager>.instance;
		FaceBookManager facebook_manager = DontDestroySingleton<FaceBookManager>.instance;
		GoogleAdmobManager google_admob_manager = DontDestroySingleton<GoogleAdmobManager>.instance;
		IAPManager iap_manager = DontDestroySingleton<IAPManager>.instance;
		GooglePlayManager google_play_manager = DontDestroySingleton<GooglePlayManager>.instance;
		InitLoginSystem();
	}
   
	void Start()
    {
		m_Routine = LoadingPrograssRoutine();
		StartCoroutine( m_Routine );
    }

    void InitLoginSystem()
    {
	    // Sets the field directly, bypassing the setter, so no state action fires during _Awake.
	    m_LoginState = LoginState.Login_Ready;
    }

    void CheckLoginState( LoginState p_State )
	{
		switch( p_State )
		{
		case LoginState.Login_Start:
			// Setting the property again chains straight into the Google Play case, so Login_Start
			// lasts only within this call and is never drawn on the bar.
			_Login_State = LoginState.Login_GooglePlay;
			break;
		case LoginState.Login_GooglePlay:
			DontDestroySingleton<MessageManager>.instance.SendMsg( e_message_manager.e_message_googleplay_login_access, null, null );
			break;
		case LoginState.Login_IOS_GameCenter:
			DontDestroySingleton<MessageManager>.instance.SendMsg( e_message_manager.e_message_gamecenter_login_access, null, null );
			break;
		case LoginState.Login_Server:
			DontDestroySingleton<MessageManager>.instance.SendMsg( e_message_manager.e_message_net_server_req_state_check, null, null );
			break;
		case LoginState.Login_UserData:
			DontDestroySingleton<MessageManager>.instance.SendMsg( e_message_manager.e_message_net_server_req_user_access_data_all, null, null );
			break;
		case LoginState.Login_GameData:
			DontDestroySingleton<MessageManager>.instance.SendMsg( e_message_manager.e_message_net_server_req_game_access_data_all, null, null );
			DontDestroySingleton<MessageManager>.instance.SendMsg( e_message_manager.e_message_inside_game_notice_status_send, null, null );
			break;
		case LoginState.Login_Finished:
			// The scene load is passed as a callback to the coroutine helper instead of being
			// called here.
			ax.util.AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_frame( () => { SceneManager.LoadScene( "LobbyScene" ); } );
			break;
		}
	} 

	IEnumerator LoadingPrograssRoutine()
    {
        yield return Yielders.EndOfFrame;

		// 접속 진행 상태 업데이트..
		_Login_State = LoginState.Login_Start;

        while( true )
        {
	        if( m_LoginPreState != m_LoginState )
	        {
		        m_LoginPreState = m_LoginState;

		        // The state's integer value over 7 gives the fill; for example a value of 3 gives
		        // 3/7 ≈ 0.43 and the label "42%", since the cast truncates.
		        m_Prograss = ((int)m_LoginPreState * 1.0f) / 7;
		        m_Sprite_LoadingBar.fillAmount = m_Prograss;        
		        m_Label_Loading.text = string.Format( "{0}%", ((int) (m_Prograss * 100.0f))  );
		        if ( m_LoginPreState == LoginState.Login_Finished )
		        {
			        // Stops this routine, and the break leaves the loop so the routine also ends
			        // here.
			        StopCoroutine( m_Routine );
			        break;
		        }
	        }

	        yield return null;
        }
	}

	protected override void _Destroy()
	{
		// 암것도 안함
	}
}
