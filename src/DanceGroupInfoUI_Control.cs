using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// Another dance group's info (ui_dancegroupinfo), shown with the group the server sent: its name,
/// number, leader, level, members, honour, founding date and introduction. A player without a
/// group may apply to one that takes applications and has not been applied to yet; the apply
/// button turns off once the server takes the application (its failures are told by the window
/// that opened this one).
/// </summary>
public class DanceGroupInfoUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelGroupName = null;
    [SerializeField]
    private UILabel m_LabelGroupId = null;
    [SerializeField]
    private UILabel m_LabelLeaderName = null;
    [SerializeField]
    private UILabel m_LabelLevel = null;
    [SerializeField]
    private UILabel m_LabelMemberCount = null;
    [SerializeField]
    private UILabel m_LabelHonor = null;
    [SerializeField]
    private UILabel m_LabelCreateDate = null;
    [SerializeField]
    private UILabel m_LabelIntro = null;
    [SerializeField]
    private UIImageButton m_BtnApply = null;

    private DanceGroupInfo m_GroupInfo;
    private bool m_bApplying;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_dancegroupinfo; }
    }

    protected override void Awake()
    {
        base.Awake();
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, OnApplyResult);
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_GroupInfo = (DanceGroupInfo)wndData.ExData;
            m_LabelGroupName.text = m_GroupInfo.m_strGroupName;
            m_LabelGroupId.text = m_GroupInfo.m_nGroupID.ToString();
            m_LabelLeaderName.text = m_GroupInfo.m_strLeaderRoleName;
            m_LabelLevel.text = "Lv " + m_GroupInfo.m_nGroupLevel;
            m_LabelMemberCount.text = m_GroupInfo.m_nMemberCount + "/" + m_GroupInfo.m_nMaxMemberCount;
            m_LabelHonor.text = m_GroupInfo.m_nHonor.ToString();
            m_LabelCreateDate.text = CommonFunc.GetDateTimeByInt32From1970((int)m_GroupInfo.m_strCreateDate).ToString("yyyy-MM-dd");
            m_LabelIntro.text = m_GroupInfo.m_strGroupIntro;
            RefreshApply();
        }
        base.OnShowWnd(wndData);
    }

    private void RefreshApply()
    {
        UIUtils.SetButtonEnable(m_BtnApply, !MyDanceGroupData.HasDanceGroup && m_GroupInfo.m_bCanRequestEnter && !m_GroupInfo.m_bHaveRequest);
    }

    private void OnClickApply()
    {
        if (m_GroupInfo != null && m_BtnApply.isEnabled)
        {
            GameMsg_C2S_RequestEnterDanceGroup msg = new GameMsg_C2S_RequestEnterDanceGroup();
            msg.m_nGroupID = m_GroupInfo.m_nGroupID;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult);
            m_bApplying = true;
        }
    }

    /// <summary>
    /// Only the answer to this window's own application turns its button off.
    /// </summary>
    private void OnApplyResult(GameMsgBase msg)
    {
        GameMsg_S2C_RequestEnterDanceGroupResult res = msg as GameMsg_S2C_RequestEnterDanceGroupResult;
        bool applying = m_bApplying;
        m_bApplying = false;
        if (applying && res != null && res.m_nResult == (ushort)ApplyEnterDanceGroupResult.Success)
        {
            m_GroupInfo.m_bHaveRequest = true;
            RefreshApply();
        }
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }
}
