/*
 * Draws one row of the friend invite grid and forwards clicks to the invite panel. InitItem fills
 * the name, remaining invite count and fit degree or lock icon from the FriendInfo, then starts
 * the photo load. SetOverlappedItemCtrl supplies the panel whose TryChange decides whether a click
 * may toggle the check mark. The photo coroutine is started and stopped by name. Release stops it
 * and frees the photo both when the grid destroys the item and when it is disabled.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using UnityEngine;
using PrideLor.Client.Data.Tips;


public class UILWStar_InviteFriendItem : OverlappedItemBase
{
    [SerializeField]
    UILabel m_LblName = null;                              //名字

    [SerializeField]
    UILabel m_LblLeftNum = null;                 //剩余次数

    [SerializeField]
    GameObject m_GoChecked = null;                                  //是否选中

    [SerializeField]
    Glob_UIPhoto m_Photo = null;                                //头像

    [SerializeField]
    DragablePanelItemShow m_ItemShow = null;  //Item物品显示

    [SerializeField]
    GameObject m_FitDegree = null;

    [SerializeField]
    UILabel m_FitDegreeVal = null;

    [SerializeField]
    GameObject m_StarLocked = null;

    FriendInfo m_FriendInfo = null;  //好友信息

    UILWStar_InviteFriend m_InviteFriendCtrl = null;

    public override void InitItem(object data)
    {
        m_FriendInfo = data as FriendInfo;

        if (m_FriendInfo != null)
        {
            string friendName = null;

            uint roleId = m_FriendInfo.m_nRoleID;

            // The player's own role is named from the main player's attributes rather than from
            // friend data.
            if (roleId == CommonLogicData.MainPlayerID)
            {
                friendName = CommonLogicData.MainPlayer.RoleAttr.RoleName;
            }
            else
            {
                friendName = FriendData.GetFriendDisplayName(m_FriendInfo);
            }

            if (m_LblName != null)
            {
                m_LblName.text = friendName;
            }

            if (m_LblLeftNum != null)
            {
                m_LblLeftNum.text = SystemTips.GetTipsContent("LWStar_InviteStarLeftNum", FriendStarData.GetLeftLwStarNum(m_FriendInfo.m_LwStarInviteNum));
            }

            // Every row starts unchecked, matching the selection list that Show clears before
            // refreshing the grid.
            UIUtils.SetActive(m_GoChecked, false);
            UIUtils.SetActive(m_FitDegree, m_FriendInfo.m_IsStar);
           
            UIUtils.LabelShow(m_FitDegreeVal, m_FriendInfo.m_FitDegree.ToString());

            // A nonzero locked degree shows the lock icon in place of the fit value.
            UIUtils.SetActive(m_StarLocked, m_FriendInfo.m_StarLockedDegree != 0);
            UIUtils.SetActive(m_FitDegreeVal, m_FriendInfo.m_StarLockedDegree == 0);

            // Started by name so Release can stop it with StopCoroutine of the same string.
            StartCoroutine("SetPhoto");
        }
    }

    public override void RefreshItem()
    {
        //Item刷新
    }

    public override void DestroyItem()
    {
        Release();
    }

    /// <summary>
    /// 设置Item ref控制类
    /// </summary>
    public override void SetOverlappedItemCtrl(object obj, UISimpleGrid grid)
    {
        m_InviteFriendCtrl = obj as UILWStar_InviteFriend;
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    IEnumerator SetPhoto()
    {
        if (m_FriendInfo != null && m_Photo != null)
        {
            uint friendId = m_FriendInfo.m_nRoleID;

            // Steps the photo loader's iterator once per frame, so loading spreads over frames
            // inside this item's coroutine.
            IEnumerator itor = m_Photo.LoadPhoto(friendId, GetSexTypeById(friendId), PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// 获取对应角色的性别ID
    /// </summary>
    Sex_Type GetSexTypeById(uint m_nFriendId)
    {
        // The main player's sex comes from CommonLogic. Any other ID is looked up in friend data,
        // passing Sex_Type.None as its second argument.
        return m_nFriendId == CommonLogicData.MainPlayerID ?
                    CommonLogic.GetMainPlayerSexType() : FriendData.GetFrindSexType(m_nFriendId, Sex_Type.None);
    }

    void SetCheck(bool check)
    {
        if (m_GoChecked != null)
        {
            m_GoChecked.SetActive(check);
        }
    }

    void OnClick()
    {
        if (m_GoChecked != null)
        {
            // The mark flips only if the panel accepts. A rejected check, such as one past the
            // invite limit, leaves it as it was.
            bool isChecked = !m_GoChecked.activeSelf;
            if (m_InviteFriendCtrl != null && m_InviteFriendCtrl.TryChange(m_FriendInfo, isChecked))
            {
                m_GoChecked.SetActive(isChecked);
            }
        }
    }

    void Release()
    {
        StopCoroutine("SetPhoto");

        if (m_Photo != null)
        {
            m_Photo.ReleasePhoto();
        }
    }

    void OnDisable()
    {
        Release();
    }
}
