/*
 * Keeps the two reward tab toggles mutually exclusive: Shortlisted checks the first toggle, and
 * any other value, including Fans, checks the fans toggle.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// 动感星球签到奖励界面Tab切换按钮
/// </summary>
public class StarShowRewardTab : MonoBehaviour
{
    [SerializeField]
    private StarShowRankToggle m_ShortlistedToggle = null;
    [SerializeField]
    private StarShowRankToggle m_FansToggle = null;

    /// <summary>
    /// 刷新按钮显示
    /// </summary>
    public void Toggele(RewardTabType type)
    {
        bool isShortlisted = type == RewardTabType.Shortlisted;
        if (m_ShortlistedToggle)
        {
            m_ShortlistedToggle.Toggle(isShortlisted);
        }
        if (m_FansToggle)
        {
            m_FansToggle.Toggle(!isShortlisted);
        }
    }
}
