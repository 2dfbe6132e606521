using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// The manage tab of the my-dance-group window: the group's name, titles, profile and
/// announcement, its badge effect, the dismiss countdown, the members and applications, and the
/// records.
/// </summary>
public class MyDanceGroupUI_Manage : MonoBehaviour
{
    /// <summary>
    /// A dismiss takes effect 7 days (604800 s) after it was asked for; MainLogic counts
    /// m_nLastDismissTime up to there.
    /// </summary>
    public const float DISMISS_WAIT_TIME = 604800f;

    [SerializeField]
    private MyDanceGroupUI_Control m_Control = null;
    [SerializeField]
    private MyDanceGroupUI_Member m_Member = null;
    [SerializeField]
    private MyDanceGroupUI_Manage_Application m_Application = null;
    [SerializeField]
    private MyDanceGroupUI_Record m_Record = null;
    [SerializeField]
    private UILabel m_LabelGroupName = null;
    [SerializeField]
    private UILabel m_LabelProfile = null;
    [SerializeField]
    private UILabel m_LabelBrief = null;
    [SerializeField]
    private UILabel m_LabelDismissTime = null;
    [SerializeField]
    private UIImageButton m_BtnChangeLogo = null;
    [SerializeField]
    private Transform m_TransLogoEffect = null;

    private EffectElemTuanhui m_LogoEffect = new EffectElemTuanhui();

    public void InitManage()
    {
        UpdateChangeInfo();
        UpdateBrief();
        UpdateDismissTime();
        UpdateMemberList(0);
        UpdateApplyList();
        UpdateRecordList(true, null);
    }

    /// <summary>
    /// Shows how long until a dismiss asked for takes effect; nothing when none is running.
    /// </summary>
    public void UpdateDismissTime()
    {
        float remain = GetDismissRemainTime(MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime);
        m_LabelDismissTime.gameObject.SetActive(remain > 0);
        if (remain > 0)
        {
            GameTime gameTime = new GameTime(remain);
            m_LabelDismissTime.text = SystemTips.GetTipsContent("DanceGroup_DismissTime", string.Empty, gameTime.Day.ToString(), gameTime.Hour.ToString());
        }
    }

    public static float GetDismissRemainTime(float lastDismissTime)
    {
        return lastDismissTime < DISMISS_WAIT_TIME ? DISMISS_WAIT_TIME - lastDismissTime : 0;
    }

    public void UpdateChangeInfo()
    {
        MyDanceGroupInfo info = MyDanceGroupData.m_MyGroupInfo;
        m_LabelGroupName.text = info.m_strGroupName;
        m_LabelProfile.text = info.m_strProfile;
        m_LogoEffect.nEffectId = info.m_nEffect;
        m_LogoEffect.tf = m_TransLogoEffect;
        if (m_TransLogoEffect != null)
        {
            m_LogoEffect.Pos = m_TransLogoEffect.position;
            m_Control.AddEffectPartSync(m_LogoEffect, info.m_nEffect, false);
        }
    }

    public void UpdateBrief()
    {
        m_LabelBrief.text = MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement;
    }

    public void UpdateMemberList(uint roleId)
    {
        if (m_Member != null)
        {
            m_Member.InitMemberList();
        }
    }

    public void UpdateMemberList(List<uint> listRoleIds)
    {
        UpdateMemberList(0);
    }

    public void UpdateApplyList()
    {
        m_Application.InitApplyList();
    }

    /// <summary>
    /// The badge saved or not: the button is usable again and the tip tells which.
    /// </summary>
    public void ChangeLogoBtnState(ushort errorCode)
    {
        m_BtnChangeLogo.isEnabled = true;
        if (errorCode == 0)
        {
            UpdateChangeInfo();
        }
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_SaveTuanhuiRes_" + errorCode), null);
    }

    /// <summary>
    /// With bRequest the records are asked for; else the record page shows recordList, or the
    /// records MyDanceGroupData holds.
    /// </summary>
    public void UpdateRecordList(bool bRequest, List<DanceGroupRecordInfo> recordList)
    {
        if (bRequest)
        {
            m_Control.RequestDanceGroupGetRecords();
        }
        else
        {
            m_Record.ShowRecords(recordList != null ? recordList : MyDanceGroupData.m_RecordList);
        }
    }

    public void UnloadEffect()
    {
        m_Control.UnloadEffectSync(m_LogoEffect);
    }
}
