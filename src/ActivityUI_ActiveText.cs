using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

/// <summary>
/// The title, text and time of an activity on its page of the activity center (the recharge,
/// daily recharge and spend, spend-for-medal, red envelope, hourly online, plain text and studio
/// share pages), as the mall share's page shows its own.
/// </summary>
public class ActivityUI_ActiveText : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ActiveTitle;
    [SerializeField]
    private UILabel m_ActiveContent;
    [SerializeField]
    private UILabel m_ActiveTime;

    /// <summary>
    /// The time is the tip of timeKey with the first and last days, seconds since 1970.
    /// </summary>
    public void Show(string title, string content, string timeKey, uint startTime, uint endTime)
    {
        m_ActiveTitle.text = title;
        m_ActiveContent.text = content;
        m_ActiveTime.text = SystemTips.GetTipsContent(timeKey,
            null,
            CommonFunc.GetDateTimeByUnsignedInt32From1970(startTime).ToString("yyyy-MM-dd"),
            CommonFunc.GetDateTimeByUnsignedInt32From1970(endTime).ToString("yyyy-MM-dd"));
    }
}
