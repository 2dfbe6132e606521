using UnityEngine;
using PrideLor.Client.Network.VIP;

/// <summary>
/// One UC VIP level of the UC VIP reward window: the level, a sign while its reward can be taken
/// and another once it is taken, and its button, which asks for the level's rewards.
/// </summary>
public class UCVIPRewardUI_Item : DragpanelItem
{
    [SerializeField]
    private UILabel m_LevelLabel;
    [SerializeField]
    private GameObject m_CanRewardSign;
    [SerializeField]
    private GameObject m_HaveRewardSign;

    private UCVIPInfo m_Info;
    private UCVIPRewardUI_Control m_Control;

    public void InitLevelItem(UCVIPInfo info, UCVIPRewardUI_Control control)
    {
        m_Info = info;
        m_Control = control;
        m_LevelLabel.text = info.mLevel.ToString();
        m_CanRewardSign.SetActive(info.mStatus == UCVIPRewardStatus.CanReward);
        m_HaveRewardSign.SetActive(info.mStatus == UCVIPRewardStatus.HaveReward);
    }

    private void OnClick()
    {
        if (m_Info != null && m_Control != null)
        {
            m_Control.RequestRewardDetail(m_Info.mLevel);
        }
    }
}
