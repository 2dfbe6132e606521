/*
 * Serves as the base for friend invite panels. It shows a grid of friends, records the role ids
 * the player checks, up to m_MaxCount, and on confirm either sends a lantern star-friend invite
 * with those ids or calls SkipInviteFriend, which subclasses override. OnShow passes this object
 * to the grid so each item can call TryChange when it is clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;


public class LanternZone_BaseInviteFriend : MonoBehaviour
{
    [SerializeField]protected OverlappedGrid m_FriendGrid;
    [SerializeField]protected int m_MaxCount = 1;
    protected List<uint> m_FriendList = new List<uint>();

    protected virtual void OnClickBack()
    {
        gameObject.SetActive(false);
    }

    protected virtual void SkipInviteFriend()
    {
    }

    protected void OnShow(List<FriendInfo> showList)
    {
        gameObject.SetActive(true);
        // The selection is cleared on every show, which matches items starting unchecked when they
        // are initialised.
        m_FriendList.Clear();

        if (m_FriendGrid != null)
        {
            m_FriendGrid.RefreshGrid<FriendInfo>(showList, this, null);
        }
    }

    protected void OnClickConfirm()
    {
        // The panel is hidden before the invite is sent or the skip runs.
        gameObject.SetActive(false);

        if (m_FriendList.Count > 0)
        {
            FriendStarData.SendInviteFriendReq(PrideLor.Client.Common.StarFriendInviteType.Lantern, m_FriendList);
        }
        else
        {
            SkipInviteFriend();
        }
    }

    /// <summary>
    /// Returns true only when the selection actually changed, and the item toggles its check mark
    /// only then. With m_MaxCount 1, the first check adds its id and a second check shows the limit
    /// tip and returns false. Unchecking an id that is not in the list also returns false.
    /// </summary>
    public bool TryChange(FriendInfo friendInfo, bool isChecked)
    {
        bool canChange = false;
        if (friendInfo == null)
        {
            Debug.LogError("StarShowAnnounceChooseCtrl.TryChange friendInfo can not be null");
            canChange = false;
        }
        else if (isChecked)
        {
            if (m_FriendList.Count < m_MaxCount)
            {
                m_FriendList.Add(friendInfo.m_nRoleID);
                canChange = true;
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LanternZone_ChooseMax", new string[] { null, m_MaxCount.ToString() }), null);
                canChange = false;
            }
        }
        else if (m_FriendList != null && m_FriendList.Contains(friendInfo.m_nRoleID))
        {
            m_FriendList.Remove(friendInfo.m_nRoleID);
            canChange = true;
        }

        return canChange;
    }

}
