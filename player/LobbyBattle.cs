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
            battle.m_PresentBoxButton = Child(battle.m_PresentBoxObjectArr[0], "m_PresentBoxButton").AddComponent<UIButton>();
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
            HallofFameItem fame = battle.m_HalloOfFameScrollView.ItemTemplate.GetComponent<HallofFameItem>();
            fame.m_BadgeSpriteArr = Components<UISprite>(fame, "m_BadgeSpriteArr", 3);
            // The Google Play buttons, wired in the scene to handlers not named On...
            EventDelegate.Add(Child(battle.gameObject, "GoogleAchievementButtonClick").AddComponent<UIButton>().onClick, battle.GoogleAchievementButtonClick);
            EventDelegate.Add(Child(battle.gameObject, "GoogleLeaderBoardButtonClick").AddComponent<UIButton>().onClick, battle.GoogleLeaderBoardButtonClick);
            return battle;
        }

        // Both mode toggles start off: the page turns its mode on when it opens (UIRank.Reflash), and each mode toggle
        // shows that mode's period toggles and list (its second onChange entry, the toggled objects).
        static UIRank BuildRank()
        {
            UIRank rank = Root("UIRank").AddComponent<UIRank>();
            rank.m_ModeToggleArr = Toggles(rank, "m_ModeToggleArr", 2, 7);
            rank.m_StoryModeRankToggleArr = Toggles(rank, "m_StoryModeRankToggleArr", 3, 8);
            rank.m_BossModeRankToggleArr = Toggles(rank, "m_BossModeRankToggleArr", 3, 9);
            rank.m_StoryModeRankScroll = Scroll<UIStoryRankScroll, RankItem>(rank, "m_StoryModeRankScroll");
            rank.m_BossModeRankScroll = Scroll<UIBossRankScroll, RankItem>(rank, "m_BossModeRankScroll");
            Component[][] modes = { rank.m_StoryModeRankToggleArr, rank.m_BossModeRankToggleArr };
            UIRankScroll[] scrolls = { rank.m_StoryModeRankScroll, rank.m_BossModeRankScroll };
            for (int i = 0; i < modes.Length; i++)
            {
                rank.m_ModeToggleArr[i].value = false;
                UIToggledObjects shown = rank.m_ModeToggleArr[i].gameObject.AddComponent<UIToggledObjects>();
                shown.activate.Add(scrolls[i].gameObject);
                foreach (Component toggle in modes[i]) shown.activate.Add(toggle.gameObject);
                RankItem item = scrolls[i].GetComponent<UIDraggablePanel2>().ItemTemplate.GetComponent<RankItem>();
                item.m_BadgeSpriteArr = Components<UISprite>(item, "m_BadgeSpriteArr", 3);
            }
            rank.m_MyRankObject = Child(rank.gameObject, "m_MyRankObject");
            rank.m_MyRankLabel = Child(rank.m_MyRankObject, "m_MyRankLabel").AddComponent<UILabel>();
            rank.m_MyNameLabel = Child(rank.m_MyRankObject, "m_MyNameLabel").AddComponent<UILabel>();
            rank.m_MyScoreLabel = Child(rank.m_MyRankObject, "m_MyScoreLabel").AddComponent<UILabel>();
            rank.m_MyBestSprite = Child(rank.m_MyRankObject, "m_MyBestSprite").AddComponent<UISprite>();
            rank.m_MyRankerSprite = Child(rank.m_MyRankObject, "m_MyRankerSprite").AddComponent<UISprite>();
            rank.m_MyBadgeSpriteArr = Components<UISprite>(rank.m_MyRankObject.transform, "m_MyBadgeSpriteArr", 3);
            rank.m_PhotoShareSprite = Child(rank.gameObject, "OnRankFacebookShareButtonClick").AddComponent<UISprite>();
            rank.m_RewardObject = Child(rank.gameObject, "m_RewardObject");
            rank.m_RewardRankLabel = Child(rank.m_RewardObject, "m_RewardRankLabel").AddComponent<UILabel>();
            rank.m_RewardNameLabel = Child(rank.m_RewardObject, "m_RewardNameLabel").AddComponent<UILabel>();
            rank.m_RewardScoreLabel = Child(rank.m_RewardObject, "m_RewardScoreLabel").AddComponent<UILabel>();
            rank.m_RewardBoxButton = Child(rank.m_RewardObject, "m_RewardBoxButton").AddComponent<UIButton>();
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
            // The sound toggles start off: the popup turns on the stored choice.
            UIPopupSetting setting = Root("UIPopupSetting").AddComponent<UIPopupSetting>();
            setting.m_MusicToggleArr = Toggles(setting, "m_MusicToggleArr", 2, 10);
            setting.m_SfxToggleArr = Toggles(setting, "m_SfxToggleArr", 2, 11);
            setting.m_MusicToggleArr[0].value = false;
            setting.m_SfxToggleArr[0].value = false;
            Button(setting, "m_CreaditsButton", setting.OnCreditsButtonClick);
            Button(setting, "m_FaceBookButton", setting.OnFackBookButtonClick);
            Button(setting, "m_CouponButton", setting.OnButtonOKClick);
            UIPopupSingleInputField input = Root("UIPopupSingleInputField").AddComponent<UIPopupSingleInputField>();
            input.m_UserNameInput = Child(input.gameObject, "m_UserNameInput").AddComponent<UIInput>();
            input.m_InputLabel = Child(input.m_UserNameInput.gameObject, "m_InputLabel").AddComponent<UILabel>();
            input.m_UserNameInput.label = input.m_InputLabel;
            UIPopupHallofFameInputField fame = Root("UIPopupHallofFameInputField").AddComponent<UIPopupHallofFameInputField>();
            fame.m_HallofFameInput = Child(fame.gameObject, "m_HallofFameInput").AddComponent<UIInput>();
            fame.m_InputLabel = Child(fame.m_HallofFameInput.gameObject, "m_InputLabel").AddComponent<UILabel>();
            fame.m_HallofFameInput.label = fame.m_InputLabel;
            // The Facebook buttons are the objects the popup shows and hides.
            UIPopupFriend friend = Root("UIPopupFriend").AddComponent<UIPopupFriend>();
            friend.m_FriendScroll = List<FriendItem>(Child(friend.gameObject, "m_FriendScroll"));
            friend.m_Button_Facebook = Child(friend.gameObject, "OnFacebookConnectButtonClick");
            friend.m_Button_Share = Child(friend.gameObject, "OnFacebookShareButtonClick");
            friend.m_Button_FriendsInvite = Child(friend.gameObject, "OnFacebookFriendsInviteButtonClick");
            friend.m_Button_FacebookPage = Child(friend.gameObject, "OnFacebookPageButtonClick");
            Root("UIPopupQuit").AddComponent<UIPopupQuit>();
            Root("UIPopupNotice").AddComponent<UIPopupNotice>();
            UIPopupHelp help = Root("UIPopupHelp").AddComponent<UIPopupHelp>();
            help.m_HelpTextureArr = new Texture2D[GallgDefine.m_HelpTitleTextKeyArr.Length];
            for (int i = 0; i < help.m_HelpTextureArr.Length; i++) help.m_HelpTextureArr[i] = new Texture2D(720, 1280);
            // The badge and credits popups are pictures.
            UIPopupRankBadge badge = Root("UIPopupRankBadge").AddComponent<UIPopupRankBadge>();
            Child(badge.gameObject, "Background").AddComponent<UISprite>();
            UIPopupCredits credits = Root("UIPopupCredits").AddComponent<UIPopupCredits>();
            Child(credits.gameObject, "Background").AddComponent<UISprite>();
        }
    }
}
