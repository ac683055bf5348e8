using CYNOVIA.Common.Utils;

// PlayerPrefs "TutorialState" 에 저장되는 값
public enum TutorialType
{
    GameStart_Tuto_End = (int)e_message_manager.e_message_game_tutorial_complete,
}
