using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// One dance group of the hall's list: its name, leader, level and members. A player without a
/// group applies to it, or takes back an application already made; the row itself opens the
/// group's info.
/// </summary>
public class DanceGroupHanllUI_GroupItem : MonoBehaviour
{
    [SerializeField]
    private DanceGroupHanllUI_Control m_Control;
    [SerializeField]
    private UILabel m_LabelGroupName;
    [SerializeField]
    private UILabel m_LabelLeaderName;
    [SerializeField]
    private UILabel m_LabelLevel;
    [SerializeField]
    private UILabel m_LabelMemberCount;
    [SerializeField]
    private UIImageButton m_BtnApply;
    [SerializeField]
    private UIImageButton m_BtnCancel;

    private DanceGroupInfo m_GroupInfo;

    public DanceGroupInfo GroupInfo
    {
        get { return m_GroupInfo; }
    }

    /// <summary>
    /// A null group hides the row.
    /// </summary>
    public void SetGroupInfo(DanceGroupInfo info)
    {
        m_GroupInfo = info;
        gameObject.SetActive(info != null);
        if (info == null)
        {
            return;
        }
        m_LabelGroupName.text = info.m_strGroupName;
        m_LabelLeaderName.text = info.m_strLeaderRoleName;
        m_LabelLevel.text = "Lv " + info.m_nGroupLevel;
        m_LabelMemberCount.text = info.m_nMemberCount + "/" + info.m_nMaxMemberCount;
        bool canApply = !MyDanceGroupData.HasDanceGroup && info.m_bCanRequestEnter;
        m_BtnApply.gameObject.SetActive(!info.m_bHaveRequest);
        m_BtnCancel.gameObject.SetActive(info.m_bHaveRequest);
        UIUtils.SetButtonEnable(m_BtnApply, canApply);
    }

    private void OnClickApplyBtn()
    {
        m_Control.RequestApply(m_GroupInfo);
    }

    private void OnClickCancelBtn()
    {
        m_Control.RequestCancelApply(m_GroupInfo);
    }

    private void OnClickInfoBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_dancegroupinfo, m_GroupInfo);
    }
}
