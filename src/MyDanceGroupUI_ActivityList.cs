using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The group's activities, each with a mark when it has something waiting (m_ActivityTips by
/// DanceGroupActivityType).
/// </summary>
public class MyDanceGroupUI_ActivityList : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_ActivityTips = null;

    public void RefreshActicityTip(DanceGroupActivityType type, bool show)
    {
        int index = (int)type;
        if (m_ActivityTips != null && index < m_ActivityTips.Length && m_ActivityTips[index] != null)
        {
            m_ActivityTips[index].SetActive(show);
        }
    }
}
