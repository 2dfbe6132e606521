/*
 * Shows the title, text and time of AllActivityData.m_HourlyOnlineInfo on the hourly online page.
 */
using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：整点在线奖励
/// </summary>
public class ActivityUI_HourlyOnlineControl : MonoBehaviour
{
    [SerializeField]
    private ActivityUI_ActiveText m_ActiveText;

    public void InitHourlyOnline(bool reposition)
    {
        HourlyOnlineActivityInfo info = AllActivityData.m_HourlyOnlineInfo;
        // The time label uses the recharge page's tip key with both days as yyyy-MM-dd.
        m_ActiveText.Show(info.m_strTitle, info.m_strContent, "ChargeReward_AcitveTime", info.m_nStartTime, info.m_nEndTime);
    }
}
