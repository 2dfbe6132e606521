/*
 * Rebuilds the lantern friend invite list from the shared friend, couple and lantern data each
 * time InitFriendList is called. Rows are recycled through a DragpanelItemCache. The player's
 * couple is looked up among friends, or a FriendInfo is built from the couple record. While friend
 * help chances remain, each invitable online friend on the player's current line is listed, with
 * the couple first, and each row is handed the control. Finally the title and chance labels are
 * set and the scroll panel is reset.
 */
using UnityEngine;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic;
using System.Collections.Generic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;

public class LanternProp_FriendList : MonoBehaviour
{
    [SerializeField] private LanternPropUI_Control m_Control;
    [SerializeField] private UIDraggablePanel m_ParentPanel;
    [SerializeField] private GameObject m_Prefab;
    [SerializeField] private UISimpleGrid m_FriendGrid;
    [SerializeField] private UILabel m_LabelInviteChance;
    [SerializeField] private UILabel m_LblInviteTitle;

    DragpanelItemCache<LanternProp_FriendItem> m_ItemCache;

    public void InitFriendList()
    {
        FriendInfo coupleInfo = null;
        bool isCoupleNotFriend = false;
        string inviteFriendTitleStr = SystemTips.GetTipsContent("Lantern_InviteFriendTitle");

        // The cache is created once on the first call and is reset on every call before rows are
        // occupied again.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<LanternProp_FriendItem>(m_Prefab, m_FriendGrid);
        }
        m_ItemCache.ResetCache();

        //add couple
        if(CoupleData.m_HasCouple)
        {
            CoupleInfo mycoupleInfo = CoupleData.m_MyCoupleInfo;
            if (mycoupleInfo != null)
            {
                // A null friend map is treated the same as the couple not being a friend.
                Dictionary<uint, FriendInfo> friendMap = FriendData.m_FriendMap;
                if (friendMap != null && friendMap.ContainsKey(mycoupleInfo.m_CoupleRoleId))
                {
                    coupleInfo = friendMap[mycoupleInfo.m_CoupleRoleId];
                }
                else
                {
                    // The couple is not in the friend map, so a FriendInfo is filled from the
                    // couple record with only ID, name and sex, and is flagged as not a friend.
                    isCoupleNotFriend = true;
                    coupleInfo = new FriendInfo();
                    coupleInfo.m_nRoleID = mycoupleInfo.m_CoupleRoleId;
                    coupleInfo.m_strRoleName = mycoupleInfo.m_CoupleName;
                    coupleInfo.m_nSex = (byte)CoupleData.GetCoupleSex();
                }
            }
            else
            {
                Debug.LogError("LanternProp_FriendList.InitFriendList.coupleInfo can not be null");
            }
        }

        bool bIsChooseCouple = false;
        if (bIsChooseCouple)
        {
            m_LabelInviteChance.text = SystemTips.GetTipsContent("Lantern_InviteLover");
            inviteFriendTitleStr = SystemTips.GetTipsContent("Lantern_InviteLoverTitle");

            if(coupleInfo != null)
            {
                LanternProp_FriendItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    item.SetFriendInfo(coupleInfo, m_Control, isCoupleNotFriend);
                }
            }

        }
        else
        {
            //非情侣
            if (LanternData.m_FriendHelpChance > 0)
            {
                // The tip gets an empty first argument and the remaining chance count as its
                // second.
                m_LabelInviteChance.text = SystemTips.GetTipsContent("Lantern_InviteFriendChance",
                    new string[]{ string.Empty, LanternData.m_FriendHelpChance.ToString()});

                List<FriendInfo> friendInfoList = new List<FriendInfo>();
                List<FriendInfo> tmpFriendList = FriendData.m_FriendList;
                for (int i = 0, iMax = tmpFriendList.Count; i < iMax; i++)
                {
                    FriendInfo friendInfo = tmpFriendList[i];
                    if (friendInfo != null)
                    {
                        bool bIsCanInvited = LanternData.CheckFriendCanInvited(friendInfo.m_nRoleID);
                        // A friend is listed only if the lantern data allows inviting them, they
                        // are online, and they are on the same line as the main player.
                        if (bIsCanInvited && friendInfo.IsOnLine && friendInfo.Line == CommonLogicData.MainPlayer.RoleAttr.CurLineID)
                        {
                            // The couple is moved to the front. Eligible friends A, couple C and
                            // B, in that order, give C, A, B.
                            if (coupleInfo != null && coupleInfo.m_nRoleID == friendInfo.m_nRoleID)
                            {
                                friendInfoList.Insert(0, friendInfo);
                            }
                            else
                            {
                                friendInfoList.Add(friendInfo);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("LanternProp_FriendList InitFriendList failed.FriendInfo can not be null.");
                    }
                }

                for (int i = 0; i < friendInfoList.Count; i++)
                {
                    FriendInfo friendInfo = friendInfoList[i];
                    if (friendInfo != null)
                    {
                        LanternProp_FriendItem item = m_ItemCache.OccupyItem();
                        if (item != null)
                        {
                            item.SetFriendInfo(friendInfo, m_Control, false);
                        }
                    }
                }
            }
            else
            {
                // With no chances left, no rows are occupied for friends.
                m_LabelInviteChance.text = SystemTips.GetTipsContent("Lantern_InviteFriendNoChance");
            }
        }
        m_LblInviteTitle.text = inviteFriendTitleStr;
        // The scroll position is reset only after all rows are filled.
        m_ParentPanel.ResetPosition();
     }
}
