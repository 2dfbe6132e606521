using System;
using UnityEngine;

/// <summary>
/// Counts down in the amusement room to the catwalk fight time the server gives (seconds since
/// 1970, UTC), as mm:ss.
/// </summary>
public class CatWalkAmuseUI_TimeCountDown : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelTime;

    private DateTime m_FightTime;
    private bool m_Counting;

    public void InitTimeCountDown(uint fightTime)
    {
        m_FightTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(fightTime);
        m_Counting = true;
        Refresh();
    }

    void Update()
    {
        if (m_Counting)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        int seconds = (int)(m_FightTime - DateTime.UtcNow).TotalSeconds;
        if (seconds <= 0)
        {
            seconds = 0;
            m_Counting = false;
        }
        if (m_LabelTime != null)
        {
            m_LabelTime.text = string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }
    }
}
