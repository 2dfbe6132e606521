using UnityEngine;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// One side of the catwalk PK score board: the dance group with its round wins, and the member on
/// stage with the score (the cloth score with its bonus, and the praise).
/// </summary>
public class CatWalkPKUIScoreNode : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelGroupName;
    [SerializeField]
    private UILabel m_LabelTeamScore;
    [SerializeField]
    private UILabel m_LabelMemberName;
    [SerializeField]
    private UILabel m_LabelMemberScore;

    private CatWalkBattleGroupInfo m_GroupInfo;
    private CatWalkBattlePlayerInfo m_PlayerInfo;

    public bool IsGroupEmpty
    {
        get { return m_GroupInfo == null; }
    }

    public bool IsPlayerEmpty
    {
        get { return m_PlayerInfo == null; }
    }

    public void InitDanceGroupInfo(CatWalkBattleGroupInfo groupInfo)
    {
        m_GroupInfo = groupInfo;
        if (m_LabelGroupName != null)
        {
            m_LabelGroupName.text = groupInfo != null ? groupInfo.m_strName : string.Empty;
        }
        RefreshTeamScore();
    }

    public void InitMemberInfo(CatWalkBattlePlayerInfo playerInfo)
    {
        m_PlayerInfo = playerInfo;
        if (m_LabelMemberName != null)
        {
            m_LabelMemberName.text = playerInfo != null ? playerInfo.m_strName : string.Empty;
        }
        RefreshMemberScore();
    }

    public void RefreshTeamScore()
    {
        if (m_LabelTeamScore != null)
        {
            m_LabelTeamScore.text = m_GroupInfo != null ? m_GroupInfo.m_nCurRoundScore.ToString() : string.Empty;
        }
    }

    public void RefreshMemberScore()
    {
        if (m_LabelMemberScore != null)
        {
            m_LabelMemberScore.text = m_PlayerInfo != null ? m_PlayerInfo.CalcedScore.ToString() : string.Empty;
        }
    }
}
