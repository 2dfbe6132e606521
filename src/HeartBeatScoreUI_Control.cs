/*
 * Fills the two-team heart-beat dance result screen. It tells the result state machine whether the
 * local dancer won, groups ranked dancers by team, and writes each team's totals and intimacy gain
 * into either the winner or the loser labels. InitHeartBeatResult does the work, with
 * ExistTeamInfo used to pad missing team entries and ShowIntimacyValue to format the intimacy
 * text. Team values 1 and 2 are used directly as array indexes.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;
using UnityEngine;

/// <summary>
/// 双人心动舞赢家结算界面逻辑.
/// </summary>
public class HeartBeatScoreUI_Control : MonoBehaviour
{
    /// <summary>
    /// 状态机.
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_ResultFsm;
    /// <summary>
    /// 赢家队伍ui.
    /// </summary>
    [SerializeField]
    private TeamMatchResultUI_Rank[] m_WinTeamRank;
    /// <summary>
    /// 输家队伍ui.
    /// </summary>
    [SerializeField]
    private TeamMatchResultUI_Rank[] m_LoseTeamRank;
    /// <summary>
    /// 赢家合计分数.
    /// </summary>
    [SerializeField]
    private UILabel m_WinScore;
    /// <summary>
    /// 输家合计分数.
    /// </summary>
    [SerializeField]
    private UILabel m_LoseScore;
    /// <summary>
    /// 赢家总心动值.
    /// </summary>
    [SerializeField]
    private UILabel m_WinHeartValue;
    /// <summary>
    /// 输家总心动值.
    /// </summary>
    [SerializeField]
    private UILabel m_LoseHeartValue;
    /// <summary>
    /// 赢家亲密度增加.
    /// </summary>
    [SerializeField]
    private UILabel mWinIntimacyLabel;
    /// <summary>
    /// 输家亲密度增加.
    /// </summary>
    [SerializeField]
    private UILabel mLoseIntimacyLabel;

    /// <summary>
    /// 初始化双人心动舞游戏结束后的信息.
    /// </summary>
    public void InitHeartBeatResult()
    {
        //刷新状态
        RoomPlayer me = RoomData.Me;
        // Only dancers get a win or lose event; any other role type leaves the state machine
        // untouched.
        if (me.RoleType == RoleRoomType.Dancer)
        {
            if (RoomData.IsHeartBeatWinner((byte)me.HBTeam))
            {
                m_ResultFsm.SendEvent("win");
            }
            else
            {
                m_ResultFsm.SendEvent("lose");
            }
        }
        //初始化玩家信息
        List<RoomPlayer>[] playerInfoList = new List<RoomPlayer>[3];
        // Slots 1 and 2 hold each team's dancers, indexed by HBTeam; slot 0 stays null.
        for (int i = 1; i < 3; ++i)
        {
            playerInfoList[i] = new List<RoomPlayer>();
        }
        for (int i = 0; i < (int)DancerPositionIndex.Max; ++i)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);

            // Empty positions and dancers with a Place of zero or less are left out of the
            // grouping.
            if (player != null && player.MarkInfo.Place > 0)
            {
                playerInfoList[(byte)player.HBTeam].Add(player);
            }
        }
        for (int i = 1; i < 3; ++i)
        {
            if (playerInfoList[i] != null)
            {
                // Ascending Place puts the best-placed dancer first, which is the entry
                // ShowIntimacyValue reads; for example, places 3 and 1 sort to 1, 3.
                playerInfoList[i].Sort(delegate (RoomPlayer a, RoomPlayer b)
                {
                    return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
                });
            }
        }
        List<HeartBeatMarkInfo> teamInfo = RoomData.GetHeartBeatMarkList();
        HeartBeatTeam teamType = HeartBeatTeam.NONE;
        // When the mark list holds fewer than two teams, a zero-mark entry is appended for each
        // missing team so that both label sets are written; for example, a list holding only team
        // 2 gains a team 1 entry with both marks 0.
        if (teamInfo.Count < 2)
        {
            for (int i = 1; i < 3; ++i)
            {
                if (!ExistTeamInfo(teamInfo, (HeartBeatTeam)i))
                {
                    HeartBeatMarkInfo heartBeatMarkInfo = new HeartBeatMarkInfo();
                    heartBeatMarkInfo.m_HeartBeatTeam = (byte)i;
                    heartBeatMarkInfo.m_HeartBeatMark = 0;
                    heartBeatMarkInfo.m_HeartBeatTeamMark = 0;
                    teamInfo.Add(heartBeatMarkInfo);
                }
            }
        }
        for (int i = 0; i < teamInfo.Count; ++i)
        {
            teamType = (HeartBeatTeam)teamInfo[i].m_HeartBeatTeam;
            // Winner status, not list order, decides which label set a team fills.
            if (RoomData.IsHeartBeatWinner((byte)teamType))
            {
                m_WinScore.text = teamInfo[i].m_HeartBeatTeamMark.ToString();
                m_WinHeartValue.text = teamInfo[i].m_HeartBeatMark.ToString();
                ShowIntimacyValue(mWinIntimacyLabel, playerInfoList[(byte)teamType]);
            }
            else
            {
                m_LoseScore.text = teamInfo[i].m_HeartBeatTeamMark.ToString();
                m_LoseHeartValue.text = teamInfo[i].m_HeartBeatMark.ToString();
                ShowIntimacyValue(mLoseIntimacyLabel, playerInfoList[(byte)teamType]);
            }
        }

        // After the totals are filled, every rank row in both arrays is hidden.
        if (m_WinTeamRank != null)
        {
            for (int i = 0; i < m_WinTeamRank.Length; ++i)
            {
                m_WinTeamRank[i].gameObject.SetActive(false);
            }
        }
        if (m_LoseTeamRank != null)
        {
            for (int i = 0; i < m_LoseTeamRank.Length; ++i)
            {
                m_LoseTeamRank[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 判断信息中是否存在某一队伍的信息.
    /// </summary>
    private bool ExistTeamInfo(List<HeartBeatMarkInfo> teamInfo, HeartBeatTeam team)
    {
        // Linear scan by team byte. A null entry is logged and skipped, and the search goes on.
        for (int i = 0, max = teamInfo.Count; i < max; ++i)
        {
            HeartBeatMarkInfo info = teamInfo[i];
            if (info != null)
            {
                if (info.m_HeartBeatTeam == (byte)team)
                {
                    return true;
                }
            }
            else
            {
                Debug.LogError("HeartBeatScoreUI_Control ExistTeamInfo failed.Var can not be null.");
            }
        }
        return false;
    }

    private void ShowIntimacyValue(UILabel label, List<RoomPlayer> playerInfo)
    {
        // An empty team leaves the label's existing text. Otherwise the first (lowest Place)
        // player's intimacy is inserted into the tip text.
        if (playerInfo.Count > 0)
        {
            label.text = SystemTips.GetTipsContent("Room_IntimacyAddTips_Txt", string.Empty, playerInfo[0].MarkInfo.Intimacy.ToString());
        }
    }
}
