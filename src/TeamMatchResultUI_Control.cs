/*
 * Shows team-mode results: per-team scores, the ranked dancers of each team and a marker placed by
 * the top team. ShowTeamInfo hides the panel in single mode and otherwise calls PrepareTeamInfo.
 * That method groups dancers at positions 0 to 3 by team color and orders each group by place. It
 * then sorts RoomData.TeamMarkInfo by score and pads it so teams 1 and 2 both appear. Each team
 * entry then fills its score label and its rank rows.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;

public class TeamMatchResultUI_Control : MonoBehaviour
{
    [SerializeField]
    private TeamMatchResultUI_Rank[] mRedTeamRank;
    [SerializeField]
    private TeamMatchResultUI_Rank[] mBlueTeamRank;
    [SerializeField]
    private Vector3[] mOwnPos;//代表自己的小人
    [SerializeField]
    private GameObject mOwnGo;
    [SerializeField]
    private UILabel[] mLabelTeamScore;

    void Start()
    {
    }

    public void ShowTeamInfo()
    {
        if(RoomData.DanceMode == RoomDanceMode.SINGLE)
        {
            gameObject.SetActive(false);
            return;
        }
        PrepareTeamInfo();
    }

    void PrepareTeamInfo()
    {
        // Arrays of 3 are indexed by team color value; index NONE is skipped, and colors 1 and 2
        // map to the UI arrays at color - 1.
        List<RoomPlayer>[] curTeamInfo = new List<RoomPlayer>[3];
        for(int i = 0; i < 3; ++i)
        {
            curTeamInfo[i] = new List<RoomPlayer>();
        }

        uint[] teamScore = new uint[3];

        //收集玩家的信息;
        for (int index = 0; index < 4; ++index)
        {            
            var varPlayerInfo = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, index);
            // Dancers with place 0 or below are left out of the lists.
            if (varPlayerInfo != null && varPlayerInfo.MarkInfo.Place > 0)
            {
                curTeamInfo[(int)varPlayerInfo.TeamColor].Add(varPlayerInfo);
                teamScore[(int)varPlayerInfo.TeamColor] += varPlayerInfo.MarkInfo.Mark;
            }
        }

        //排序;
        for(int i = 0; i < 3; ++i)
        {
            if(i == (int)RoomTeamColor.NONE)
            {
                continue;
            }

            if (curTeamInfo[i] != null)
            {
                curTeamInfo[i].Sort(delegate(RoomPlayer a, RoomPlayer b)
                {
                    return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
                });
            }
        }

        List<RoleTeamMarkInfo> teamMarkInfo = RoomData.TeamMarkInfo;
        if (teamMarkInfo != null)
        {
            // Sorting by descending team mark puts the top team first, so entry 0 decides where
            // the marker goes.
            teamMarkInfo.Sort(delegate(RoleTeamMarkInfo a, RoleTeamMarkInfo b)
            {
                return b.m_TeamMark.CompareTo(a.m_TeamMark);
            });
        }
        RoomTeamColor ownTeamColor = RoomTeamColor.NONE;

        // Example: one entry, color 2 with mark 500, gives [(2,500)]; color 1 is missing and is
        // appended with mark 0, giving [(2,500),(1,0)].
        if (teamMarkInfo.Count < 2)
        {
            for (int i = 1; i < 3; ++i)
            {
                bool isFind = ExistTeamInfo(teamMarkInfo, (RoomTeamColor)i);
                if (!isFind)
                {
                    RoleTeamMarkInfo noneTeam = new RoleTeamMarkInfo();
                    noneTeam.m_eRoomTeamColor = (byte)i;
                    noneTeam.m_TeamMark = 0;
                    teamMarkInfo.Add(noneTeam);
                }
            }            
        }

        //找到相关的位置;
        mOwnGo.transform.localPosition = mOwnPos[teamMarkInfo[0].m_eRoomTeamColor - 1];

        int currIndex = 0;
        for(int i = 0; i < teamMarkInfo.Count; ++i)
        {
            ownTeamColor = (RoomTeamColor)teamMarkInfo[i].m_eRoomTeamColor;
            int teamScoreIndex = (int)ownTeamColor - 1;
            //填写队伍的积分;
            mLabelTeamScore[teamScoreIndex].text = teamMarkInfo[i].m_TeamMark.ToString();

            TeamMatchResultUI_Rank[] work = null;
            if (ownTeamColor == RoomTeamColor.RED)
            {
                work = mRedTeamRank;
            }
            else if (ownTeamColor == RoomTeamColor.BLUE)
            {
                work = mBlueTeamRank;
            }

            // Rows are filled in place order, one per dancer in that team; the loop after it hides
            // the rows left over.
            for (currIndex = 0; currIndex < curTeamInfo[(int)ownTeamColor].Count; ++currIndex)
            {
                work[currIndex].gameObject.SetActive(true);
                work[currIndex].RefreshResult(curTeamInfo[(int)ownTeamColor][currIndex]);
            }

            for(; currIndex < work.Length; ++currIndex)
            {
                work[currIndex].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// team 是否已经有此色彩的队伍信息;
    /// </summary>
    /// <param name="teamInfo"></param>
    /// <param name="teamColor"></param>
    /// <returns></returns>
    bool ExistTeamInfo(List<RoleTeamMarkInfo> teamInfo, RoomTeamColor teamColor)
    {
        int teamCount = teamInfo.Count;
        for(int i = 0; i < teamCount; ++i)
        {
            RoleTeamMarkInfo info = teamInfo[i];
            if (info != null)
            {
                if (info.m_eRoomTeamColor == (byte)teamColor)
                {
                    return true;
                }
            }
            else
            {
                Debug.LogError("TeamMatchResultUI_Control ExistTeamInfo failed.Var can not be null.");
            }
        }

        return false;
    }
}
