using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Room;

/// <summary>
/// The room window (ui_room). Its parts ask through it for what the player does in the room; it
/// draws the room from RoomData when shown and again after each room message that RoomLogic (or
/// MainLogic, for the colour) has put into RoomData.
/// </summary>
public class RoomUI_Control : UIMenuWnd
{
    public static RoomUI_Control roomcontrol = null;

    [SerializeField]
    private RoomUI_RoomInfomation m_RoomInfo = null;
    [SerializeField]
    private RoomUI_PlayerList m_PlayerList = null;
    [SerializeField]
    private RoomUI_StartAreaControl m_StartArea = null;
    [SerializeField]
    private RoomUI_TeamSelect m_TeamSelect = null;
    [SerializeField]
    private RoomMenuMgr m_MenuMgr = null;
    [SerializeField]
    private RoomUI_Invite m_Invite = null;
    // The lantern room's own panels, shown only in a lantern room.
    [SerializeField]
    private LanternRoom_WndControl m_LanternRoom = null;
    // Hidden while a photo is taken.
    [SerializeField]
    private GameObject[] m_HiddenUI = null;
    // Holds the players' download bars while the match loads.
    [SerializeField]
    private Transform m_ProgressBarRoot = null;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_room; }
    }

    protected override void Awake()
    {
        base.Awake();
        roomcontrol = this;

        GameMsgType[] refreshTypes = new GameMsgType[]
        {
            GameMsgType.MSG_S2C_EnterPlayer, GameMsgType.MSG_S2C_QuitPlayer, GameMsgType.MSG_S2C_QuitMany,
            GameMsgType.MSG_S2C_ChangeRoomInfoSuc, GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc,
            GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, GameMsgType.MSG_S2C_ChangeRoomPosStateSuc,
            GameMsgType.MSG_S2C_PromoteRoomHostSuc, GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc,
            GameMsgType.MSG_S2C_JoinRoomTeamSuc, GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo,
            GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo,
        };
        for (int i = 0; i < refreshTypes.Length; i++)
        {
            NetObserver.AddNetMsgProcessor(refreshTypes[i], OnRoomChanged);
        }
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInviteeListSuc, OnGetInviteeList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomColor, OnRoomColorChanged);
    }

    protected override void OnDestroy()
    {
        if (roomcontrol == this)
        {
            roomcontrol = null;
        }
        base.OnDestroy();
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (m_MenuMgr != null)
        {
            m_MenuMgr.ShowRoomType();
        }
        RefreshRoom();
        OnRoomColorChanged(null);
        if (m_LanternRoom != null)
        {
            m_LanternRoom.ShowLanternRoom(RoomData.RoomType == CreateRoomType.Lantern);
        }
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Draws the room as RoomData holds it: name, number, lock, colour and the host's reset button,
    /// the players' places, and the start area and team buttons for the main player's place.
    /// </summary>
    public void RefreshRoom()
    {
        if (m_RoomInfo != null)
        {
            m_RoomInfo.UpdateRoomInfo(RoomData.RoomID, RoomData.RoomName);
            m_RoomInfo.UpdateRoomLock(RoomData.HasPwd);
            m_RoomInfo.SetAuthority(RoomData.IsHost);
        }
        if (m_PlayerList != null)
        {
            m_PlayerList.ShowPlayerTab();
        }
        RoomPlayer me = RoomData.Me;
        if (me != null)
        {
            if (m_StartArea != null)
            {
                m_StartArea.SetStartArea(RoomData.IsHost, me.RoleType, me.RoleState);
            }
            if (m_TeamSelect != null)
            {
                m_TeamSelect.SetTeamMode(me.RoleType, RoomData.DanceMode, RoomData.IsHost);
                m_TeamSelect.SetCurretnTeam(me.RoleType, me.TeamColor, RoomData.IsHost);
            }
        }
    }

    private void OnRoomChanged(GameMsgBase msg)
    {
        RefreshRoom();
    }

    // The room's background follows the colour RoomData holds.
    private void OnRoomColorChanged(GameMsgBase msg)
    {
        if (m_RoomInfo != null)
        {
            m_RoomInfo.ChangeRoomColor(RoomData.RoomColor);
        }
    }

    private void OnGetInviteeList(GameMsgBase msg)
    {
        GameMsg_S2C_GetInviteeListSuc res = msg as GameMsg_S2C_GetInviteeListSuc;
        if (res != null && m_Invite != null)
        {
            m_Invite.ResetInviteRandomList(res.m_InviteeList);
        }
    }

    public void ResetMainMenu()
    {
        if (m_MenuMgr != null)
        {
            m_MenuMgr.ShowRoomType();
        }
    }

    public void OnStartPhotoCallback()
    {
        SetHiddenUI(false);
    }

    public void OnEndPhotoCallback()
    {
        SetHiddenUI(true);
    }

    private void SetHiddenUI(bool show)
    {
        if (m_HiddenUI != null)
        {
            for (int i = 0; i < m_HiddenUI.Length; i++)
            {
                m_HiddenUI[i].SetActive(show);
            }
        }
    }

    public void DestoryAllPlayerDownLoadProgressBar()
    {
        if (m_ProgressBarRoot != null)
        {
            for (int i = m_ProgressBarRoot.childCount - 1; i >= 0; i--)
            {
                Destroy(m_ProgressBarRoot.GetChild(i).gameObject);
            }
        }
    }

    #region Requests

    public void RequestStartRoom()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_StartRoom() { m_nRoomType = (byte)RoomData.RoomType });
    }

    /// <summary>
    /// Ready or back to waiting; a fairy room takes the function room's message, with its type.
    /// </summary>
    public void RequestChangeState(bool ready)
    {
        RoleRoomState state = ready ? RoleRoomState.Ready : RoleRoomState.Wait;
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_NewChangeRoleRoomState() { m_nRoomType = (byte)RoomData.RoomType, m_nRoleRoomState = (byte)state });
        }
        else
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_ChangeRoleRoomState() { m_nRoleRoomState = (byte)state });
        }
    }

    public void RequestBeAudience()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_ChangeRoleRoomType() { m_nRoleRoomType = (byte)RoleRoomType.Audience });
    }

    public void RequestBeDancer()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_ChangeRoleRoomType() { m_nRoleRoomType = (byte)RoleRoomType.Dancer });
    }

    public void RequestKickPlayer(RoleRoomType roleType, int rolePos, uint roleID)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_KickPlayer() { m_nRoleRoomType = (byte)roleType, m_nRoleRoomPos = (byte)rolePos, m_nRoleID = roleID });
    }

    public void RequestSetHost(byte roleType, byte rolePos)
    {
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_NewPromoteRoomHost() { m_nNewHostRoleRoomType = roleType, m_nNewHostRoleRoomPos = rolePos });
        }
        else
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_PromoteRoomHost() { m_nNewHostRoleRoomType = roleType, m_nNewHostRoleRoomPos = rolePos });
        }
    }

    public void RequestSwitchRoomTeamMode(RoomDanceMode mode, RoomTeamColor color)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_SwitchRoomTeamMode() { m_nRoomDanceMode = (byte)mode, m_nTeamColor = (byte)color });
    }

    /// <summary>
    /// Opens the invite panel on the friend tab, with the friends who are not in this room, and
    /// asks the server for the lobby's players, who fill the other tab when they come.
    /// </summary>
    public void RequestGetInviteList()
    {
        if (m_Invite != null)
        {
            m_Invite.gameObject.SetActive(true);
            m_Invite.InitInvite();
            m_Invite.InitRoomInviteList();
            m_Invite.ResetInviteFriendList(FriendData.m_FriendList, InviteeType.Wait);
        }
        NetworkMgr.SendMsg(new GameMsg_C2S_GetInviteeList());
    }

    // Sent by RoomUI_Invite through SendMessage: the ticked role ids and the invite type.
    void RequestInvite(object[] arr)
    {
        GameMsg_C2S_InvitePlayer msg = new GameMsg_C2S_InvitePlayer();
        msg.m_listInviteeID.AddRange((List<uint>)arr[0]);
        msg.m_nInviteType = (byte)arr[1];
        NetworkMgr.SendMsg(msg);
    }

    public void RequestShowCard(uint roleID)
    {
        MainLogic.RequestViewInfocard(roleID);
    }

    public void RequestAddFriend(uint roleID, string roleName, byte roleSex, bool isVIP, ushort vipLevel)
    {
        MainLogic.RequestAddFriend(new FriendInfo() { m_nRoleID = roleID, m_strRoleName = roleName, m_nSex = roleSex, m_bIsVIP = isVIP, m_nVIPLevel = vipLevel });
    }

    public void RequestAddBlack(uint roleID, string roleName)
    {
        MainLogic.RequestForbidFriend(new FriendInfo() { m_nRoleID = roleID, m_strRoleName = roleName });
    }

    public void RequestChat(uint roleID, string roleName)
    {
        ChatWndParam param = new ChatWndParam();
        param.m_RoleId = roleID;
        param.m_Name = roleName;
        param.m_Channel = ChatChannel.Private;
        UIMgr.ShowUISync(UIFlag.ui_chat, param);
    }

    public void RequestAddToDanceGroup(uint roleID)
    {
        MainLogic.RequestAddToDanceGroup(roleID);
    }

    #endregion
}
