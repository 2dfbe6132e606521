/*
 * Shows the red-envelope page of the activity center by passing the shared activity data's title,
 * text and dates to an ActivityUI_ActiveText.
 */
using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：红包活动
/// </summary>
public class ActivityUI_RedEnvelopeControl : MonoBehaviour
{
    [SerializeField]
    private ActivityUI_ActiveText m_ActiveText;

    /// <summary>
    /// The text and time of AllActivityData.m_RedEnvelopeInfo.
    /// </summary>
    public void InitRedEnvelope()
    {
        DanceGroupRedEnvelopeInfo info = AllActivityData.m_RedEnvelopeInfo;
        // The time line reuses the spend reward's tip key; the start and end are seconds since
        // 1970, which ActivityUI_ActiveText shows as dates.
        m_ActiveText.Show(info.m_Title, info.m_Content, "SpendReward_AcitveTime", info.m_nStartTime, info.m_nEndTime);
    }
}
