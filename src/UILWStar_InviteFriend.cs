/*
 * Lets the player pick friends to invite to a challenge, then sends the result. Show opens the
 * panel, clears the chosen role IDs and fills m_FriendGrid with one item per friend. Each item
 * reports clicks back through TryChange, which keeps m_FriendList within m_MaxCount. Confirm sends
 * either an invite for the chosen IDs or a plain challenge start, and Back returns to the
 * promotion select UI.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Friend;
using UnityEngine;

public class UILWStar_InviteFriend : MonoBehaviour
{
    [SerializeField]
    OverlappedGrid m_FriendGrid = null;

    UILWStar_PromotionCtrl m_PromotionCtrl = null;

    /// <summary>
    /// Role IDs currently chosen. A grid item's check mark only changes when TryChange accepts the
    /// click, so this list and the marks stay in step.
    /// </summary>
    List<uint> m_FriendList = new List<uint>();

    [SerializeField]
    int m_MaxCount = 1;

    public void Show(UILWStar_PromotionCtrl ctrl , List<FriendInfo> showList)
    {
        gameObject.SetActive(true);

        // Cleared before the grid refresh so the newly built items, which start unchecked, match
        // an empty selection.
        m_FriendList.Clear();

        if (m_FriendGrid != null)
        {
            m_FriendGrid.RefreshGrid(showList, this);
        }

        m_PromotionCtrl = ctrl;
    }

    void OnClickBack()
    {
        gameObject.SetActive(false);

        if (m_PromotionCtrl != null)
        {
            m_PromotionCtrl.OpenPromotionSelectUI();
        }
    }

    void OnClickConfirm()
    {
        gameObject.SetActive(false);

        //没有选择好友直接发起挑战
        if (m_FriendList.Count > 0)
        {
            FriendStarData.SendInviteFriendReq(StarFriendInviteType.LWStar, m_FriendList);
        }
        else
        {
            LWStarMsgSender.SendStartChallengeReq();
        }
    }

    /// <summary>
    /// 选择邀请的好友
    /// </summary>
    /// <param name="friendInfo"></param>
    /// <param name="isChecked"></param>
    /// <returns>当选择对象个数改变时返回true</returns>
    public bool TryChange(FriendInfo friendInfo, bool isChecked)
    {
        bool isChange = false;
        if (friendInfo == null)
        {
            Debug.LogError("StarShowAnnounceChooseCtrl.TryChange friendInfo can not be null");
            isChange = false;
        }
        else if (isChecked)
        {
            // With m_MaxCount of 1, the first check is accepted. A second check while one is held
            // shows the limit tip and returns false, so that item stays unchecked.
            if (m_FriendList.Count < m_MaxCount)
            {
                m_FriendList.Add(friendInfo.m_nRoleID);
                isChange = true;
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LWStar_ChooseMax", null, m_MaxCount.ToString()), null);
                isChange = false;
            }
        }
        else if (m_FriendList != null && m_FriendList.Contains(friendInfo.m_nRoleID))
        {
            m_FriendList.Remove(friendInfo.m_nRoleID);
            isChange = true;
        }
        else
        {
            //没有改变过
        }
        return isChange;
    }
}
