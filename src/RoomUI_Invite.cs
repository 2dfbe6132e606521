/*
 * Keeps the room invite panel's selection and sends the chosen role IDs to the control object. The
 * tab callbacks OnClickRandom and OnClickFriend switch which list is visible, set the current
 * invite type and clear that type's ID list. Item rows then call ChooseInvitee and
 * UnchooseInvitee, which change only the list that matches the current type. OnClickInviteTick
 * sends that list and the type byte as a two-element object array through a RequestInvite message,
 * or shows a tip when nothing is chosen. The Reset methods clear the matching selection before
 * handing new data to the list components.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Data.Tips;

public class RoomUI_Invite : MonoBehaviour
{
    /// <summary>
    /// Receives the RequestInvite message; DontRequireReceiver means nothing fails if no component
    /// on it handles the message.
    /// </summary>
    [SerializeField]
    private GameObject m_Control;

    [SerializeField]
    private RoomUI_InviteItemsList m_InviteRandomList;

    [SerializeField]
    private RoomUI_InviteItemsList m_InviteFriendList;

    [SerializeField]
    private GameObject m_RandomList;

    [SerializeField]
    private GameObject m_FriendList;

    [SerializeField]
    private UICheckboxExtern m_FriendCheckbox;

    /// <summary>
    /// Shown by the friend tab and InitRoomInviteList, hidden by the random tab and both device
    /// init methods.
    /// </summary>
    [SerializeField]
    private UILabel m_State;

    //邀请类型(0:无  1:随机  2:好友 3:设备)
    private enum InviteType : byte
    {
        None = 0,
        Lobby = 1,
        Friend = 2,
        /// <summary>
        /// Device is set by the device init methods, but OnClickInviteTick only handles Friend and
        /// Lobby, so pressing invite in this mode sends nothing.
        /// </summary>
        Device = 3,
    }

    //邀请玩家类型
    private InviteType m_InviteType;

    //邀请的随机玩家ID
    private List<uint> m_InviteRandomIdList = new List<uint>();

    //邀请的好友玩家ID
    private List<uint> m_InviteFriendIdList = new List<uint>();

    //点击关闭按钮
    void OnClickCloseBtn()
    {
        // Hides the panel without clearing selections; the ID lists keep their entries until a tab
        // is clicked or a list is reset.
        gameObject.SetActive(false);
    }

    //点击邀请
    void OnClickInviteTick()
    {
        // Each type has its own ID list, so IDs picked under one tab are never sent with the other
        // type.
        if (m_InviteType == InviteType.Friend)
        {
            if (m_InviteFriendIdList.Count > 0)
            {
                // The receiver gets a reference to the live list plus the type as a byte, e.g. 2
                // for Friend.
                m_Control.SendMessage("RequestInvite", new object[2] { m_InviteFriendIdList, (byte)m_InviteType }, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // An empty selection shows the Room_InviteNone tip instead of sending anything.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteNone"),null);
            }
        }
        else if (m_InviteType == InviteType.Lobby)
        {
            if (m_InviteRandomIdList.Count > 0)
            {
                m_Control.SendMessage("RequestInvite", new object[2] { m_InviteRandomIdList, (byte)m_InviteType }, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteNone"),null);
            }
        }
    }

    //点击随机列表
    void OnClickRandom(bool isShowRandom)
    {
        // Only a true argument acts; a false call leaves the lists, the type and the selection
        // untouched.
        if (isShowRandom)
        {
            m_RandomList.SetActive(isShowRandom);
            m_FriendList.SetActive(!isShowRandom);

            m_InviteType = InviteType.Lobby;

            // The random selection starts empty each time this tab is opened.
            m_InviteRandomIdList.Clear();

            m_State.gameObject.SetActive(false);
        }
    }

    //点击好友列表
    void OnClickFriend(bool isShowFriend)
    {
        if (isShowFriend)
        {
            m_FriendList.SetActive(isShowFriend);
            m_RandomList.SetActive(!isShowFriend);

            m_InviteType = InviteType.Friend;
            m_InviteFriendIdList.Clear();

            // Unlike the random tab, the friend tab shows the state label.
            m_State.gameObject.SetActive(true);
        }
    }

    //选中邀请玩家
    public void ChooseInvitee(uint roleID)
    {
        // There is no duplicate check: choosing an ID twice stores it twice, and each
        // UnchooseInvitee call removes one copy. In None or Device mode the call does nothing.
        if (m_InviteType == InviteType.Friend)
        {
            m_InviteFriendIdList.Add(roleID);
        }
        else if (m_InviteType == InviteType.Lobby)
        {
            m_InviteRandomIdList.Add(roleID);
        }        
    }

    //取消选中的玩家
    public void UnchooseInvitee(uint roleID)
    {
        // List.Remove changes nothing when the ID is not present.
        if (m_InviteType == InviteType.Friend)
        {
            m_InviteFriendIdList.Remove(roleID);
        }
        else if (m_InviteType == InviteType.Lobby)
        {
            m_InviteRandomIdList.Remove(roleID);
        }
    }

    //重置随机玩家列表
    public void ResetInviteRandomList(List<InviteePlayerInfo> inviteeList)
    {
        // Clearing first means IDs from rows that are gone after the rebuild can no longer be
        // sent.
        m_InviteRandomIdList.Clear();
        m_InviteRandomList.ResetRandomList(inviteeList);
    }

    //重置好友玩家列表
    public void ResetInviteFriendList(List<FriendInfo> inviteeList, InviteeType inviteeType)
    {
        m_InviteFriendIdList.Clear();
        // inviteeType is passed on so the list can apply its in-room filter for the Wait type.
        m_InviteFriendList.ResetFriendList(inviteeList, inviteeType);
    }

    //界面初始化
    public void InitInvite()
    {
        // m_InviteType is not assigned here; it changes only through the tab callbacks or the
        // device init methods.
        m_FriendCheckbox.CheckedInstantly = true;
        m_FriendList.SetActive(true);
        m_RandomList.SetActive(false);
    }

    //初始化房间邀请列表
    public void InitRoomInviteList()
    {
        m_State.gameObject.SetActive(true);

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        // If there is no main player, the method only logs an error.
        if (mainPlayer != null)
        {
            List<FriendInfo> newInvitee = new List<FriendInfo>();

            List<FriendInfo> list = FriendData.m_FriendList;
            int len = list.Count;
            for (int i = 0; i < len; ++i)
            {
                FriendInfo friendInfo = list[i];
                // Null entries in the friend list are logged and skipped.
                if (friendInfo != null)
                {
                    //剔除已经在房间内的好友
                    if (RoomData.GetRoomPlayerByID(friendInfo.m_nRoleID) == null)
                    {
                        //选取活着的而且是同一条线的玩家
                        if (friendInfo.IsOnLine && friendInfo.Line == mainPlayer.RoleAttr.CurLineID)
                        {
                            newInvitee.Add(friendInfo);
                        }
                    }
                }
                else
                {
                    Debug.LogError("AmusementUI_Invite InitRoomInviteList failed.FriendInfo can not be null.");
                }
            }
        }
        else
        {
            Debug.LogError("AmusementUI_Invite InitRoomInviteList, PlayerBase can not be null.");
        }
    }

    //初始化设备邀请全部列表
    public void InitDeviceInviteAllList()
    {
        // In Device mode, later choose and unchoose calls change neither ID list.
        m_InviteType = InviteType.Device;

        m_State.gameObject.SetActive(false);

        List<FriendInfo> list = new List<FriendInfo>();

        // Builds FriendInfo records from the amusement players, leaving out the main player and
        // logging any ID that has no player.
        List<uint> idList = AmusementData.ListIDs;
        int len = idList.Count;
        for (int i = 0; i < len; ++i)
        {
            PlayerBase player = AmusementData.GetAmusementPlayerById(idList[i]);
            if (player != null)
            {
                if (!CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                {
                    FriendInfo friend = new FriendInfo();
                    friend.m_nRoleID = player.RoleAttr.RoleID;
                    friend.m_strRoleName = player.RoleAttr.RoleName;
                    friend.m_nLev = player.RoleAttr.Level;
                    // IsBoy is mapped to Sex_Type, e.g. false gives Female.
                    friend.m_nSex = player.RoleAttr.IsBoy ? (byte)Sex_Type.Male : (byte)Sex_Type.Female;
                    friend.m_bIsVIP = player.RoleAttr.IsVIP;
                    friend.m_nVIPLevel = player.RoleAttr.VIPLevel;

                    list.Add(friend);
                }
            }
            else
            {
                Debug.LogError("AmusementUI_Invite InitDeviceInviteAllList failed.NewPlayer can not be null.");
            }
        }
    }

    //初始化设备邀请异性列表
    public void InitDeviceInviteDiffSexList()
    {
        m_InviteType = InviteType.Device;

        m_State.gameObject.SetActive(false);

        // The main player is needed for the sex comparison; if it is missing, the method only logs
        // an error.
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            List<FriendInfo> list = new List<FriendInfo>();

            List<uint> idList = AmusementData.ListIDs;
            int len = idList.Count;
            for (int i = 0; i < len; ++i)
            {
                PlayerBase player = AmusementData.GetAmusementPlayerById(idList[i]);
                if (player != null)
                {
                    // Keeps only players whose IsBoy differs from the main player's; e.g. a male
                    // main player keeps only female players.
                    if (!CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID) && (player.RoleAttr.IsBoy != mainPlayer.RoleAttr.IsBoy))
                    {
                        FriendInfo friend = new FriendInfo();
                        friend.m_nRoleID = player.RoleAttr.RoleID;
                        friend.m_strRoleName = player.RoleAttr.RoleName;
                        friend.m_nLev = player.RoleAttr.Level;
                        friend.m_nSex = player.RoleAttr.IsBoy ? (byte)Sex_Type.Male : (byte)Sex_Type.Female;
                        friend.m_bIsVIP = player.RoleAttr.IsVIP;
                        friend.m_nVIPLevel = player.RoleAttr.VIPLevel;

                        list.Add(friend);
                    }
                }
                else
                {
                    Debug.LogError("AmusementUI_Invite InitDeviceInviteDiffSexList failed.PlayerBase can not be null.");
                }
            }
        }
        else
        {
            Debug.LogError("AmusementUI_Invite InitDeviceInviteDiffSexList, NewPlayer can not be null.");
        }
    }
}
