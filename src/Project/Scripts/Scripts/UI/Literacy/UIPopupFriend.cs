/*
 * Shows a friends panel whose buttons depend on whether the Facebook manager reports a login. With
 * a friend-list packet, a coroutine downloads each friend's picture in turn and stores it with
 * that friend's data in m_FriendsDataList. Only after the last download does it size the scroll
 * list, whose item callback reads that list by index. Without a packet the panel just opens, and
 * the list and scroll are emptied when logged out. After a login through the connect button, the
 * buttons are refreshed and a friend list is requested.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPopupFriend : UiBaseObject<UIPopupFriend>
{
    public UIDraggablePanel2 m_FriendScroll;
    public UILabel m_Label_Connected;
    public GameObject m_Button_Facebook;
    public GameObject m_Button_Share;
    public GameObject m_Button_FriendsInvite;
    public GameObject m_Button_FacebookPage;
    public GameObject m_Login_RewardObject;

    public UISprite m_ShareRewardRubySprite;
    public UISprite m_InviteRewardRubySprite;

    /// <summary>
    /// Filled by SetFriendTexture and read by DeleagateScrollList; its indexes match the scroll
    /// item indexes.
    /// </summary>
    private List<FriendsData> m_FriendsDataList = new List<FriendsData>();

    /// <summary>
    /// Holds the localized text that m_Label_Connected shows while logged out.
    /// </summary>
    private string m_ConnectedStr;
    /// <summary>
    /// m_FriendsData, m_WWW and m_Item are scratch fields, reused on each loop pass or callback and
    /// not kept per friend.
    /// </summary>
    private FriendsData m_FriendsData;

    private WWW m_WWW;
    private FriendItem m_Item;

    protected override void __Awake()
    {
        m_GO.SetActive(false);
        m_ConnectedStr = CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Setting_Btn_Disconnected.ToString());
    }

    public void SetUIPopupFriend(FaceBookFriendsListPacket p_Packet)
    {
        OnFacebookConnectedCheck();
        // Cleared before the coroutine starts so that entries from an earlier open are not shown
        // again.
        m_FriendsDataList.Clear();
        m_GO.SetActive(true);
        StartCoroutine(SetFriendTexture(p_Packet));
    }

    public void SetUIPopupFriend()
    {
        OnFacebookConnectedCheck();
        if (!CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.IsFBLogin())
        {
            m_FriendsDataList.Clear();
            m_FriendScroll.RemoveAll();
        }
        m_GO.SetActive(true);
    }

    private IEnumerator SetFriendTexture(FaceBookFriendsListPacket p_Packet)
    {
        // Each download waits for the one before it, so with three friends the scroll is built
        // only after the third picture arrives.
        for (int i = 0; p_Packet.data.Count > i; ++i)
        {
            m_FriendsData = new FriendsData();
            m_FriendsData.m_Data = p_Packet.data[i];
            m_WWW = new WWW(p_Packet.data[i].picture);
            yield return m_WWW;
            m_FriendsData.m_Photo = m_WWW.texture;
            m_FriendsDataList.Add(m_FriendsData);
        }

        // The count is read after all downloads, so the scroll gets one item per packet entry.
        m_FriendScroll.Init(m_FriendsDataList.Count, DeleagateScrollList,true);
    }

    private void DeleagateScrollList(UIListItem p_Item, int i)
    {
        m_Item = p_Item.Target.GetComponent<FriendItem>();
        m_Item.SetFriendItem(m_FriendsDataList[i].m_Photo, m_FriendsDataList[i].m_Data.rank,m_FriendsDataList[i].m_Data.id,m_FriendsDataList[i].m_Data.name,
            m_FriendsDataList[i].m_Data.score);
    }

    public void OnExitButtonClick()
    {
        m_GO.SetActive(false);
    }

    public void OnFacebookPageButtonClick()
    {
        Application.OpenURL("https://www.fanpage.example/GamePage");
    }

    public void OnFacebookConnectButtonClick()
    {
        if (!CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.IsFBLogin())
            CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.FBLogin(delegate () {
                OnFacebookConnectedCheck();
                CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.GetFriendList();
            });
    }

    public void OnFacebookShareButtonClick()
    {
        CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.PhotoMyShare();
    }

    public void OnFacebookFriendsInviteButtonClick()
    {
        CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.InviteFriends();
    }

    public void OnFacebookConnectedCheck()
    {
        if (CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.IsFBLogin())
        {
            m_Button_Facebook.SetActive(false);
            m_Button_FriendsInvite.SetActive(true);
            m_Button_Share.SetActive(true);
            m_Button_FacebookPage.SetActive(true);
            SetRewardSpriteColorReFrash();
        }
        else
        {
            m_Button_Facebook.SetActive(true);
            m_Button_FriendsInvite.SetActive(false);
            m_Button_Share.SetActive(false);
            m_Button_FacebookPage.SetActive(false);
            m_Label_Connected.text = m_ConnectedStr;

            // The login reward marker is shown only while the stored login reward count is 0 or
            // less.
            if(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserFacebookRewardInfo.Login < 1)
            {
                m_Login_RewardObject.SetActive(true);
            }
            else
            {
                m_Login_RewardObject.SetActive(false);
            }
        }
    }
    public void SetRewardSpriteColorReFrash()
    {
        // Each ruby icon is fully opaque while its reward count is below 1. Once the count is 1 or
        // more, it drops to about a fifth opacity.
        if (CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserFacebookRewardInfo.Post < 1)
        {
            m_ShareRewardRubySprite.color = new Color(1, 1, 1, 1);
        }
        else
        {
            m_ShareRewardRubySprite.color = new Color(1, 1, 1, 0.196078434f);
        }

        if (CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserFacebookRewardInfo.Invite < 1)
        {
            m_InviteRewardRubySprite.color = new Color(1, 1, 1, 1);
        }
        else
        {
            m_InviteRewardRubySprite.color = new Color(1, 1, 1, 0.196078434f);
        }
    }
}
