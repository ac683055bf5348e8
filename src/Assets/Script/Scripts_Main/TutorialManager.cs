/*
 * Drives the first-run tutorial from message-bus events. On wake the manager registers one handler
 * for seven tutorial messages, and it unregisters that handler on destroy. Each step message
 * points the shared UITutorial overlay at a target exposed by a screen singleton: its position,
 * size, localized text, placement and tap action. Then it activates the overlay. The upgrade-end
 * message stores progress and runs the game-start step in the same call. The complete message only
 * writes local flags.
 */
using UnityEngine;

using CYNOVIA.Common.Utils;

public class TutorialManager : DontDestroySingleton<TutorialManager>
{
    public e_message_manager m_TutorialState;

    public TutorialManager()
    {
    }

    protected override void _Awake()
    {
        init_message_manager();
    }

    protected override void _Destroy()
    {
        release_message_manager();
    }

    private void init_message_manager()
    {
        // One handler covers all seven messages, and the switch in MessageHandler_enum sorts them
        // out, so a new tutorial step needs both an entry here and a case there.
        MessageManager.instance.AddReceiver(MessageHandler_enum,
            e_message_manager.e_message_game_tutorial_boxopen,
            e_message_manager.e_message_game_tutorial_deckselect,
            e_message_manager.e_message_game_tutorial_deckselect_end,
            e_message_manager.e_message_game_tutorial_deck_upgrade,
            e_message_manager.e_message_game_tutorial_deck_upgrade_end,
            e_message_manager.e_message_game_tutorial_game_start,
            e_message_manager.e_message_game_tutorial_complete);
    }

    private void release_message_manager()
    {
        // The handler is removed only while the MessageManager singleton is alive, so destroying
        // this object never reaches through MessageManager.instance after that singleton is gone.
        if (NormalSingleton<MessageManager>.isAlive)
        {
            MessageManager.instance.RemoveAllReceiver(MessageHandler_enum);
        }
    }

    private void MessageHandler_enum(e_message_manager message, object obj)
    {
        switch (message)
        {
            case e_message_manager.e_message_game_tutorial_boxopen:
                // Unlike the other steps, this one places the text with an explicit offset vector
                // instead of a TutorialTargetAlignment value.
                UITutorial.instance.SetTutorialTarget(UIBattle.instance.GetTutorialPos(), UIBattle.instance.GetTutorialUiSize(), TextLocalizeManager.instance.GetLocalizeText("Tuto_BoxOpen"), new Vector3(-169, 69.9f, 0));
				// The box-open and game-start steps pass false here, while the menu, deck and
				// upgrade steps pass true.
				UITutorial.instance.SetTutorialAction (UIBattle.instance.GetTutorialAction (), false);
                UITutorial.instance.TutorialActive(true);
                break;

            case e_message_manager.e_message_game_tutorial_deckselect:
                UITutorial.instance.SetTutorialTarget(UIMainMenu.instance.GetTutorialPos(), UIMainMenu.instance.GetTutorialUiSize(), TextLocalizeManager.instance.GetLocalizeText("Tuto_Deck"), TutorialTargetAlignment.Up);
				UITutorial.instance.SetTutorialAction(UIMainMenu.instance.GetTutorialAction(), true);
                UITutorial.instance.TutorialActive(true);
                break;

            case e_message_manager.e_message_game_tutorial_deckselect_end:
                UITutorial.instance.SetTutorialTarget(UIDeck.instance.GetTutorialPos(), UIDeck.instance.GetTutorialUiSize(), TextLocalizeManager.instance.GetLocalizeText("Tuto_UpGrade01"), TutorialTargetAlignment.Up);
				UITutorial.instance.SetTutorialAction(UIDeck.instance.GetTutorialAction(), true);
                UITutorial.instance.TutorialActive(true);
                break;

            case e_message_manager.e_message_game_tutorial_deck_upgrade:
                UITutorial.instance.SetTutorialTarget(UIPopupMachineInfo.instance.GetTutorialPos(), UIPopupMachineInfo.instance.GetTutorialUiSize(), TextLocalizeManager.instance.GetLocalizeText("Tuto_UpGrade02"), TutorialTargetAlignment.Left);
				UITutorial.instance.SetTutorialAction(UIPopupMachineInfo.instance.GetTutorialAction(), true);
                UITutorial.instance.TutorialActive(true);
                break;

            case e_message_manager.e_message_game_tutorial_deck_upgrade_end:
                // Progress is persisted as 43 before the next step is shown, so the saved value
                // moves forward even if the game-start step fails.
                game_local_data.set_local_data_int("TutorialState", 43);
                // Calls the handler directly with a null payload, so the game-start step runs at
                // once without another round trip through MessageManager.
                MessageHandler_enum(e_message_manager.e_message_game_tutorial_game_start, null);
                break;

            case e_message_manager.e_message_game_tutorial_game_start:
                // The main menu is switched to Battle first, so UIBattle's tutorial target is read
                // after that screen is selected.
                UIMainMenu.instance.ForceChangeMainMenu(UIMainMenu.MainMenuType.Battle);
                UITutorial.instance.SetTutorialTarget(UIBattle.instance.GetTutorialPos(), UIBattle.instance.GetTutorialUiSize(), TextLocalizeManager.instance.GetLocalizeText("Tuto_GameStart"), TutorialTargetAlignment.Up);
				UITutorial.instance.SetTutorialAction(UIBattle.instance.GetTutorialAction(), false);
                UITutorial.instance.TutorialActive(true);
                break;

            case e_message_manager.e_message_game_tutorial_complete:
                // The completion flag and the final state value 44 are written together. This
                // message changes no UI.
                game_local_data.set_local_data_int("TutoralComplete", 1);
                game_local_data.set_local_data_int("TutorialState", 44);
                break;
        }
    }
}
