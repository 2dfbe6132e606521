using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;

/// <summary>
/// The pairs' sweet values, shown once the partners are picked and refreshed on each
/// MSG_S2C_UpdateSweetValue. One label a pair, m_TeamMark[0] for HeartBeatTeam.LEFT.
/// </summary>
public class HeartBeatMark : MonoBehaviour
{
    [SerializeField]
    private UILabel[] m_TeamMark;

    public void InitHeartBeatMark()
    {
        gameObject.SetActive(true);
        SetHeartBeatMark();
    }

    public void SetHeartBeatMark()
    {
        for (int i = 0; m_TeamMark != null && i < m_TeamMark.Length; i++)
        {
            HeartBeatMarkInfo markInfo = RoomData.GetHeartBeatMark((byte)(i + (int)HeartBeatTeam.LEFT));
            if (m_TeamMark[i] != null)
            {
                m_TeamMark[i].text = (markInfo != null ? markInfo.m_HeartBeatTeamMark : 0).ToString();
            }
        }
    }
}
