using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Activity;

/// <summary>
/// One reward tier of the invitation window: how many invited players it needs, its silver and
/// its claim button, which is on only while the tier waits to be claimed.
/// </summary>
public class RecruitUI_RewardItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_CumulationLabel;
    [SerializeField]
    private UILabel m_MoneyLabel;
    [SerializeField]
    private UIImageButton m_BtnGet;

    private BindInvCodeRewardInfo m_Info;
    private RecruitUI_Control m_Control;

    public void InitRewardItem(BindInvCodeRewardInfo info, RecruitUI_Control control)
    {
        m_Info = info;
        m_Control = control;
        m_CumulationLabel.text = info.m_nCumulation.ToString();
        m_MoneyLabel.text = info.m_nMoney.ToString();
        m_BtnGet.isEnabled = info.m_nReceivedFlag == (byte)RecruitRewardFlag.UnReward;
    }

    private void OnClickGet()
    {
        if (m_Info != null && m_Control != null)
        {
            m_Control.RequestReward(m_Info);
        }
    }
}
