using UnityEngine;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心列表中的一项：它的活动与未读标记
/// </summary>
public class ActivityItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_NotReadIcon;

    public AllActivityInfo m_ActInfo;

    public void RefreshNotReadIcon()
    {
        if (m_NotReadIcon != null)
        {
            m_NotReadIcon.SetActive(m_ActInfo != null && !m_ActInfo.m_hasRead);
        }
    }
}
