/*
 * Shows one team-mode dancer's name and score on its result row.
 */
using UnityEngine;

using PrideLor.Client.Logic.Room;

public class TeamMatchResultUI_Rank : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelName;
    [SerializeField]
    private UILabel m_LabelScore;

    public void RefreshResult(RoomPlayer playerInfo)
    {
        m_LabelName.text = playerInfo.RoleName;
        m_LabelScore.text = playerInfo.MarkInfo.Mark.ToString();
    }
}
