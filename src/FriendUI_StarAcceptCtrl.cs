/*
 * Window for an incoming star-friend request. It shows the applicant's name in a VIP colour along
 * with a countdown, and sends an accept or decline reply. OnShowWnd takes in the request data and
 * starts the timer. Update counts the timer down each frame and declines the request on its own
 * once time runs out while the window is active.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Friend;
using UnityEngine;

public class FriendUI_StarAcceptCtrl : UIWnd
{
    #region 属性

    [SerializeField]
    UILabel targetName;

    [SerializeField]
    UILabel ignoreTimer;

    FriendUIStarApplyData m_ApplicationInfo;    
    float m_TimeCount;

    /// <summary>
    /// Seconds before the request is declined automatically.
    /// </summary>
    [SerializeField]
    private float m_CountDownTime = 60;
    #endregion

    public override UIFlag UIID 
    {
        get
        {
            return UIFlag.ui_starfriend_accept;
        }
    }
    #region Method

    /// <summary>
    /// 相应ShowWnd
    /// </summary>
    /// <param name="wndData"></param>
    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // The as cast leaves m_ApplicationInfo null when ExData is some other type. With null
            // ExData, the earlier request is kept.
            m_ApplicationInfo = wndData.ExData as FriendUIStarApplyData;
            SetTargetName();
        }
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// 更新倒计时
    /// </summary>
    void Update()
    {
        if (m_TimeCount >= 0)
        {
            m_TimeCount -= Time.deltaTime;
            // Shown as whole seconds with the fraction cut off, so 59.7 displays as 59 and
            // anything from 0 up to just under 1 shows 0.
            ignoreTimer.text = "" + (int)m_TimeCount;
        }
        else
        {
            // Once the count drops below zero, an active window declines the request and hides
            // itself.
            if (gameObject.activeSelf)
            {
                OnClickIgnore();
            }
        }
    }
    /// <summary>
    /// 设置显示对象的名字
    /// </summary>
    void SetTargetName()
    {
        if (m_ApplicationInfo != null)
        {
            targetName.text = m_ApplicationInfo.m_strRoleName;
            m_TimeCount = m_CountDownTime;
            ushort tempRank = 0;
            // The VIP level sets the name colour only when the VIP flag is set and the level is
            // above 0; otherwise rank 0 is passed.
            if (m_ApplicationInfo.m_bIsVIP && m_ApplicationInfo.m_nVIPLevel > 0)
            {
                tempRank = m_ApplicationInfo.m_nVIPLevel;
            }
            targetName.color = VIPData.GetVIPNameColor(tempRank);
        }
    }

    /// <summary>
    /// 忽略
    /// </summary>
    void OnClickIgnore()
    {
        if (m_ApplicationInfo != null)
        {
            // Declining and accepting send the same message type and differ only in m_IsAgreed.
            GameMsg_C2S_AcceptStarFriend msg = new GameMsg_C2S_AcceptStarFriend();
            msg.m_RoleId = m_ApplicationInfo.m_nRoleId;
            msg.m_IsAgreed = false;
            NetworkMgr.SendMsg(msg);
            UIMgr.HideUI(UIID);
        }
        else
        {
            Debug.LogError("FriendUIAcceptData can not be null.");
        }
    }

    /// <summary>
    /// Viewing the applicant's card leaves this window open and its countdown running.
    /// </summary>
    void ScanInfoClickEvent()
    {
        if (m_ApplicationInfo != null)
        {
            MainLogic.RequestViewInfocard(m_ApplicationInfo.m_nRoleId);
        }
        else
        {
            Debug.LogError("FriendUIAcceptData can not be null.");
        }
    }

    /// <summary>
    /// 加为好友
    /// </summary>
    void OnClickAccept()
    {
        if (m_ApplicationInfo != null)
        {
            GameMsg_C2S_AcceptStarFriend req = new GameMsg_C2S_AcceptStarFriend();
            req.m_RoleId = m_ApplicationInfo.m_nRoleId;
            req.m_IsAgreed = true;
            NetworkMgr.SendMsg(req);
            UIMgr.HideUI(UIID);
        }
        else
        {
            Debug.LogError("FriendUIAcceptData can not be null.");
        }
    }
    #endregion
}
