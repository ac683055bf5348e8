// LobbyScene: the battle and rank pages and their popups.
using System.Collections.Generic;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class SceneBuilders
    {
        static UIBattle BuildBattle()
        {
            UIBattle battle = Root("UIBattle").AddComponent<UIBattle>();
            battle.m_PresentBoxObjectArr = Objects(battle, "m_PresentBoxObjectArr", 2);
            battle.m_PresentBoxOpenEffectArr = Components<UISprite>(battle, "m_PresentBoxOpenEffectArr", 2);
            battle.m_PresentBoxOpenEffectTweenArr = Tweens<TweenScale>(battle, "m_PresentBoxOpenEffectTweenArr", 2);
            battle.m_PresentBoxOpenEffectTweenAlphaArr = Tweens<TweenAlpha>(battle, "m_PresentBoxOpenEffectTweenAlphaArr", 2);
            battle.m_FreeObjLabelArr = Components<UILabel>(battle, "m_FreeObjLabelArr", 3);
            battle.m_BoosterItemArr = Components<UISprite>(battle, "m_BoosterItemArr", 3);
            battle.m_BoosterLabelArr = Components<UILabel>(battle, "m_BoosterLabelArr", 3);
            battle.m_NoticeBadgeObject = Child(battle.gameObject, "m_NoticeBadgeObject");
            battle.m_NoticeBadgeTweener = battle.m_NoticeBadgeObject.AddComponent<TweenScale>();
            battle.m_HelpBadgeObject = Child(battle.gameObject, "m_HelpBadgeObject");
            battle.m_HelpBadgeTweener = battle.m_HelpBadgeObject.AddComponent<TweenScale>();
            battle.m_HalloOfFameScrollView = List<HallofFameItem>(Child(battle.gameObject, "m_HalloOfFameScrollView"));
            return battle;
        }

        static UIRank BuildRank()
        {
            UIRank rank = Root("UIRank").AddComponent<UIRank>();
            rank.m_ModeToggleArr = Toggles(rank, "m_ModeToggleArr", 2, 7);
            rank.m_StoryModeRankToggleArr = Toggles(rank, "m_StoryModeRankToggleArr", 3, 8);
            rank.m_BossModeRankToggleArr = Toggles(rank, "m_BossModeRankToggleArr", 3, 9);
            rank.m_StoryModeRankScroll = Scroll<UIStoryRankScroll, RankItem>(rank, "m_StoryModeRankScroll");
            rank.m_BossModeRankScroll = Scroll<UIBossRankScroll, RankItem>(rank, "m_BossModeRankScroll");
            rank.m_MyBadgeSpriteArr = Components<UISprite>(rank, "m_MyBadgeSpriteArr", 3);
            rank.m_ModeBadgeObjectArr = Objects(rank, "m_ModeBadgeObjectArr", 2);
            rank.m_PresentBoxOpenEffectArr = Components<UISprite>(rank, "m_PresentBoxOpenEffectArr", 2);
            rank.m_PresentBoxOpenEffectTweenArr = Tweens<TweenScale>(rank, "m_PresentBoxOpenEffectTweenArr", 2);
            rank.m_PresentBoxOpenEffectTweenAlphaArr = Tweens<TweenAlpha>(rank, "m_PresentBoxOpenEffectTweenAlphaArr", 2);
            rank.m_DateStoryModeBadgeObjectArr = Objects(rank, "m_DateStoryModeBadgeObjectArr", 3);
            rank.m_DateBossModeBadgeObjectArr = Objects(rank, "m_DateBossModeBadgeObjectArr", 3);
            return rank;
        }

        static void BuildBattlePopups()
        {
            UIPopupSetting setting = Root("UIPopupSetting").AddComponent<UIPopupSetting>();
            setting.m_MusicToggleArr = Toggles(setting, "m_MusicToggleArr", 2, 10);
            setting.m_SfxToggleArr = Toggles(setting, "m_SfxToggleArr", 2, 11);
            UIPopupSingleInputField input = Root("UIPopupSingleInputField").AddComponent<UIPopupSingleInputField>();
            input.m_UserNameInput = Child(input.gameObject, "m_UserNameInput").AddComponent<UIInput>();
            input.m_InputLabel = Child(input.m_UserNameInput.gameObject, "m_InputLabel").AddComponent<UILabel>();
            input.m_UserNameInput.label = input.m_InputLabel;
            UIPopupHallofFameInputField fame = Root("UIPopupHallofFameInputField").AddComponent<UIPopupHallofFameInputField>();
            fame.m_HallofFameInput = Child(fame.gameObject, "m_HallofFameInput").AddComponent<UIInput>();
            fame.m_InputLabel = Child(fame.m_HallofFameInput.gameObject, "m_InputLabel").AddComponent<UILabel>();
            fame.m_HallofFameInput.label = fame.m_InputLabel;
            UIPopupFriend friend = Root("UIPopupFriend").AddComponent<UIPopupFriend>();
            friend.m_FriendScroll = List<FriendItem>(Child(friend.gameObject, "m_FriendScroll"));
            Root("UIPopupQuit").AddComponent<UIPopupQuit>();
            Root("UIPopupNotice").AddComponent<UIPopupNotice>();
            UIPopupHelp help = Root("UIPopupHelp").AddComponent<UIPopupHelp>();
            help.m_HelpTextureArr = new Texture2D[] { new Texture2D(720, 1280), new Texture2D(720, 1280), new Texture2D(720, 1280) };
            Root("UIPopupRankBadge").AddComponent<UIPopupRankBadge>();
            Root("UIPopupCredits").AddComponent<UIPopupCredits>();
        }
    }
}
