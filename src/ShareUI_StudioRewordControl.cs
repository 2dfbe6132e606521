/*
 * Fills its serialized ActiveText with the studio share activity's title, content and start and
 * end times, which it reads from the static AllActivityData.
 */
using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：工作室分享奖励
/// </summary>
public class ShareUI_StudioRewordControl : MonoBehaviour
{
    [SerializeField]
    private ActivityUI_ActiveText m_ActiveText;

    public void InitChargeReward(bool reposition)
    {
        CStudioShareActivityInfo info = AllActivityData.m_StudioShareActivitiInfo;
        m_ActiveText.Show(info.m_strTitle, info.m_strContent, "ChargeReward_AcitveTime", info.m_nStartTime, info.m_nEndTime);
    }
}
