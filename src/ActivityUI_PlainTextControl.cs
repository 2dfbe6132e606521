/*
 * Shows the title, text and time of AllActivityData.m_PlainTextInfo on the plain text page.
 */
using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：纯文本活动说明
/// </summary>
public class ActivityUI_PlainTextControl : MonoBehaviour
{
    [SerializeField]
    private ActivityUI_ActiveText m_ActiveText;

    public void InitItemReward()
    {
        PlainTextActivityInfo info = AllActivityData.m_PlainTextInfo;
        // The time label reads the same tip key as the recharge page.
        m_ActiveText.Show(info.m_strTitle, info.m_strContent, "ChargeReward_AcitveTime", info.m_nStartTime, info.m_nEndTime);
    }
}
