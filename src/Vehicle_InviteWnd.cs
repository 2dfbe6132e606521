/*
 * Carpool invite window. It lists the other players in the current scene, collects the role IDs
 * the user ticks, and sends them in one invite request. The scene comes from the window data and
 * decides which player source is read. Ticked IDs live in m_ListRoleID, which the rows update
 * through RequestInvite and RequestCancelInvite and which is cleared on each showing. The window
 * closes itself after sending, or when the server reports that the main player no longer has a
 * vehicle.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Medal;
using System;


public class Vehicle_InviteWnd : UIWnd
{
    [SerializeField]
    private Vehicle_InviteList m_InviteList;
    /// <summary>
    /// Keeps its previous value when the window is shown without ExData.
    /// </summary>
    private SceneMove m_SceneID;
    /// <summary>
    /// Ticked role IDs, kept free of duplicates by RequestInvite.
    /// </summary>
    private List<uint> m_ListRoleID = new List<uint>();

    public override UIFlag UIID
    {
        get { return UIFlag.ui_vehicleinvite ; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_SceneID = (SceneMove)wndData.ExData;
        }
        // Cleared before the rows are built, so the rows' unchecking cannot leave stale IDs
        // behind.
        m_ListRoleID.Clear();
        InitInviteList();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        m_InviteList.ClearInviteList();
        base.OnHideWnd();
    }

    public void RequestInvite(uint roleID)
    {
        if (!m_ListRoleID.Contains(roleID))
        {
            m_ListRoleID.Add(roleID);
        }
    }

    public void RequestCancelInvite(uint roleID)
    {
        if (m_ListRoleID.Contains(roleID))
        {
            m_ListRoleID.Remove(roleID);
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SYNC_HorseDataNew, OnSyncVehicleState);
    }

    /// <summary>
    /// Closes the window only when the sync concerns the main player and reports vehicle ID 0.
    /// Updates for other players are ignored.
    /// </summary>
    void OnSyncVehicleState(GameMsgBase msg)
    {
        GameMsg_S2C_SyncPlayerVehicleState state = msg as GameMsg_S2C_SyncPlayerVehicleState;
        if (state != null)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleAttr != null && player.RoleAttr.RoleID == state.m_nRoleID)
            {
                if (state.m_nVehicleID == 0)
                {
                    OnClickCloseBtn();
                }
            }
        }
    }

    private void InitInviteList()
    {
        List<FriendInfo> inviteList = GetInviteList();
        // Passing the full count lets every listed player be ticked at once.
        m_InviteList.SetInviteList(inviteList, inviteList.Count);
    }

    private List<FriendInfo> GetInviteList()
    {
        List<FriendInfo> listInfo = new List<FriendInfo>();
        List<PlayerBase> listPlayers = null;
        // Amusement scenes resolve IDs one by one, and a lookup that finds no player adds null,
        // which the loop below skips. Scenes not named here give an empty list.
        if (m_SceneID == SceneMove.Amusement)
        {
            List<uint> listPlayerID = AmusementData.ListIDs;
            listPlayers = new List<PlayerBase>();
            for (int i = 0; i < listPlayerID.Count; ++i)
            {
                listPlayers.Add(AmusementData.GetAmusementPlayerById(listPlayerID[i]));
            }
        }
        else if(m_SceneID == SceneMove.WeddingOut)
        {
            listPlayers = MyWeddingRoomData.m_WeddingPlayer;
        }
        else if (m_SceneID == SceneMove.CommonRoom || m_SceneID == SceneMove.MagicClamp || m_SceneID == SceneMove.Fairyland)
        {
            listPlayers = RoomData.RoomPlayers;
        }

        if (listPlayers == null)
        {
            return listInfo;
        }

        for (int i = 0; i < listPlayers.Count; ++i)
        {
            PlayerBase player = listPlayers[i];
            // The main player and entries without role attributes are left out, so the user cannot
            // invite themselves.
            if (player == null || player.RoleAttr == null || CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
            {
                continue;
            }

            FriendInfo info = new FriendInfo();
            info.m_nRoleID = player.RoleAttr.RoleID;
            info.m_strRoleName = player.RoleAttr.RoleName;
            info.m_nLev = player.RoleAttr.Level;
            // Boy maps to Male and any other player to Female, matching the check in
            // Vehicle_InviteItem.
            info.m_nSex = player.RoleAttr.IsBoy ? (byte)Sex_Type.Male : (byte)Sex_Type.Female;
            listInfo.Add(info);
        }

        return listInfo;
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    private void OnClickInviteBtn()
    {
        // With nothing ticked, only a tip box is shown and the window stays open.
        if (m_ListRoleID.Count > 0)
        {
            GameMsg_C2S_InviteCarpoolVehicle msg = new GameMsg_C2S_InviteCarpoolVehicle();
            msg.m_ListRoleID = m_ListRoleID;
            msg.m_nSceneID = (ushort)m_SceneID;
            NetworkMgr.SendMsg(msg);

            OnClickCloseBtn();
        }
        else
        {
            string tips = SystemTips.GetTipsContent("Vehicle_InviteNone");
            TipsBoxMgr.ShowOKTipsBox(tips, null);
            return;
        }
    }
}
