/*
 * Shows an incoming friend request and sends the player's answer. OnShowWnd takes the
 * FriendUIAcceptData from the window data, shows the sender's name in a VIP-level colour, starts a
 * 60-second countdown and sets up PopupShowCtrl with the sender's sex. Accepting or ignoring
 * copies PopupShowCtrl.CurCallID into the data, sends an accept or refuse message with the
 * sender's role ID and hides the window. Letting the countdown run out counts as ignoring.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using UnityEngine;

public class FriendUI_AcceptCtrl : UIWnd // 好友请求UI
{
    [SerializeField]
    private UILabel targetName;
    [SerializeField]
    private UILabel ignoreTimer;
    [SerializeField]
    private PopupShowCtrl m_PopCtrl;

    private FriendUIAcceptData m_ApplicationInfo;
    private float m_TimeCount;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_friend_accept; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            if (null != wndData.ExData)
            {
                m_ApplicationInfo = (FriendUIAcceptData)wndData.ExData;
                SetTargetName();

                if (m_PopCtrl != null)
                {
                    Sex_Type sex = Sex_Type.None;
                    if (null != m_ApplicationInfo)
                        sex = (Sex_Type)m_ApplicationInfo.m_bSex;
                    m_PopCtrl.InitShowPop(sex);
                }
            }
        }

        base.OnShowWnd(wndData);
    }

    void Update()
    {
        // The label shows whole seconds: 59.7 displays "59", and any value from 0 up to 1 shows
        // "0". Once the count drops below zero, the next Update on an active object ignores the
        // request.
        if (m_TimeCount >= 0.0f)
        {
            m_TimeCount -= Time.deltaTime;
            ignoreTimer.text = ((int)m_TimeCount).ToString();
        }
        else if (this.gameObject.activeSelf)
        {
            OnClickIgnore();
        }
    }

    private void SetTargetName()
    {
        if (null != this.m_ApplicationInfo)
        {
            targetName.text = m_ApplicationInfo.m_strRoleName;
            StartTimeCount();
            ushort nVipLevel = 0;
            // The level colours the name only when the VIP flag is set and the level is above
            // zero; otherwise level 0 is used.
            if (m_ApplicationInfo.m_bIsVIP&&m_ApplicationInfo.m_nVIPLevel>0)
            {
                nVipLevel = m_ApplicationInfo.m_nVIPLevel;
            }
            targetName.color=VIPData.GetVIPNameColor(nVipLevel);
        }
    }

    private void StartTimeCount()
    {
        m_TimeCount = 60.0f;
    }

    private void OnClickIgnore()
    {
        if (this.m_ApplicationInfo != null)
        {
            // The call-to choice is read at click time, so whatever the popup holds at that moment
            // is what gets sent.
            m_ApplicationInfo.m_CallToID = m_PopCtrl.CurCallID;

            NetworkMgr.SendMsg(new GameMsg_C2S_RefuseApplication()
            {
                m_nRoleId = m_ApplicationInfo.m_nRoleId,
                m_nCallToID = m_ApplicationInfo.m_CallToID
            });

            UIMgr.HideUI(UIID);
        }
        else
        {
            Debug.LogError("FriendUIAcceptData can not be null.");
        }
    }

    private void ScanInfoClickEvent()
    {
        if(null != m_ApplicationInfo)
        {
            // Requests the info card by the sender's role ID; this method leaves the window open.
            MainLogic.RequestViewInfocard(m_ApplicationInfo.m_nRoleId);
        }
        else 
        {
            Debug.LogError("FriendUIAcceptData can not be null.");
        }
    }

    private void OnClickAccept()
    {
        if (this.m_ApplicationInfo != null)
        {
            GameMsg_C2S_AcceptApplication msg = new GameMsg_C2S_AcceptApplication();

            if (null != m_ApplicationInfo)
            {
                m_ApplicationInfo.m_CallToID = m_PopCtrl.CurCallID;
                msg.m_nRoleID = m_ApplicationInfo.m_nRoleId;
                msg.m_nCallToID = m_ApplicationInfo.m_CallToID; 
                NetworkMgr.SendMsg(msg);
            }

            UIMgr.HideUI(UIID);
        }
        else
        {
            Debug.LogError("FriendUIAcceptData can not be null.");
        }
    }
}
