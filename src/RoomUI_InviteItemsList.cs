/*
 * Builds the scrollable rows of an invite list from a pool of row objects. Each Reset method
 * creates the item cache on first use, resets it, and then takes one row for each invitee that
 * passes its filter. A row set up for the first time gets the owning invite panel and this
 * transform as its radio root before its data is filled in. At the end, the scroll panel position
 * is reset. Random invitees pass when they are not friends; friends pass when they are online, on
 * the main player's line and, for the Wait type, not in the current room.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic;

public class RoomUI_InviteItemsList : MonoBehaviour
{
    [SerializeField]
    private RoomUI_Invite m_Invite;

    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private GameObject m_Prefab;

    [SerializeField]
    private UISimpleGrid m_InviteGrid;

    //列表对象生成缓存池
    private DragpanelItemCache<RoomUI_InviteItems> m_ItemCache = null;

    /// <summary>
    /// 设置随机好友列表
    /// </summary>
    /// <param name="inviteeList"></param>
    public void ResetRandomList(List<InviteePlayerInfo> inviteeList)
    {
        if (m_ItemCache == null)
        {
            // Created lazily, so both Reset methods share one pool built from m_Prefab under
            // m_InviteGrid.
            m_ItemCache = new DragpanelItemCache<RoomUI_InviteItems>(m_Prefab, m_InviteGrid);
        }
        m_ItemCache.ResetCache();

        for (int i = 0; i < inviteeList.Count; ++i)
        {
            InviteePlayerInfo info = inviteeList[i];
            
            // Players already on the friend list are left out of the random list.
            if (!FriendData.IsInFriendList(info.m_nRoleID))
            {
                RoomUI_InviteItems item = m_ItemCache.OccupyItem();
                // First-time setup runs once per pooled row; once InviteMgr has set the init flag,
                // later reuses skip it.
                if (!item.HasInit())
                {
                    item.InviteMgr = m_Invite;
                    item.ChooseRadio.startsChecked = false;
                    item.ChooseRadio.radioButtonRoot = transform;
                }

                if (item != null)
                {
                    item.UpdateInvite(info.m_nRoleID, info.m_strRoleName, info.m_nRoleLevel, (Sex_Type)info.m_nRoleSex);
                    item.SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);
                }
            }
        }

        // The scroll position is reset only after all rows are filled in.
        m_ParentPanel.ResetPosition();
    }

    /// <summary>
    /// 设置好友列表
    /// </summary>
    /// <param name="inviteeList"></param>
    public void ResetFriendList(List<FriendInfo> inviteeList, InviteeType inviteeType)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<RoomUI_InviteItems>(m_Prefab, m_InviteGrid);
        }
        m_ItemCache.ResetCache();

        for (int i = 0; i < inviteeList.Count; ++i)
        {
            FriendInfo info = inviteeList[i];
            
            //选取活着的而且选取没有在房间内的玩家
            bool rightRoom = true;
            // Only the Wait type drops friends who are in the current room; e.g. a friend in room
            // 7 is excluded while RoomData.RoomID is 7. Other types keep them.
            if (inviteeType == InviteeType.Wait)
            {
                rightRoom = info.m_nRoomID != RoomData.RoomID;
            }

            //选取活着的而且是同一条线的玩家
            if (info.IsOnLine && rightRoom && (info.Line == CommonLogicData.MainPlayer.RoleAttr.CurLineID))
            {
                // Reaching here means the friend is online, passed the room check and is on the
                // main player's line; the line test reads CommonLogicData.MainPlayer, which this
                // method expects to be set.
                RoomUI_InviteItems item = m_ItemCache.OccupyItem();
                if (!item.HasInit())
                {                    
                    item.InviteMgr = m_Invite;
                    item.ChooseRadio.startsChecked = false;
                    item.ChooseRadio.radioButtonRoot = transform;
                }
                if (item != null)
                {
                    item.UpdateInvite(info.m_nRoleID, info.m_strRoleName, info.m_nLev, (Sex_Type)info.m_nSex);
                    // Friend rows also show their room state; random rows never do.
                    item.SetState(info.m_State);
                    item.SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);
                }
            }
        }

        m_ParentPanel.ResetPosition();
    }
}
