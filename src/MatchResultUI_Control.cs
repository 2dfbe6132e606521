using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

/// <summary>
/// The score window after a match, which the matches open (UIFlag.ui_score) with the ranked
/// dancers. One row a dancer by place, the team panel in team mode, the pair panel after a heart
/// beat dance; a row's compare shows that dancer's judgements beside the player's own. Its close
/// leaves the mark award, shows the room's reward, then goes back to the room.
/// </summary>
public class MatchResultUI_Control : UIWnd
{
    [SerializeField]
    private MatchResultUI_Rank[] m_Ranks;

    [SerializeField]
    private TeamMatchResultUI_Control m_TeamResult;

    [SerializeField]
    private HeartBeatScoreUI_Control m_HeartBeatResult;

    [SerializeField]
    private GameObject m_ComparePanel;

    [SerializeField]
    private UILabel m_CompareName;

    /// <summary>
    /// Perfect, Cool, Good, Bad and Miss counts, the player's and the other dancer's.
    /// </summary>
    [SerializeField]
    private UILabel[] m_SelfCount;

    [SerializeField]
    private UILabel[] m_OtherCount;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_score; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        List<RoomPlayer> players = wndData != null ? wndData.ExData as List<RoomPlayer> : null;
        players = players != null ? new List<RoomPlayer>(players) : new List<RoomPlayer>();
        players.Sort(delegate (RoomPlayer a, RoomPlayer b)
        {
            return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
        });

        bool team = RoomData.DanceMode == RoomDanceMode.TEAM;
        for (int i = 0; i < m_Ranks.Length; i++)
        {
            bool show = i < players.Count;
            m_Ranks[i].gameObject.SetActive(show);
            if (show)
            {
                m_Ranks[i].RefreshResult(players[i], CommonLogicData.IsMainPlayer(players[i].RoleID));
                m_Ranks[i].RefreshTeamResult(team && RoomData.IsWinnerTeam(players[i]), team);
            }
        }

        if (m_TeamResult != null)
        {
            m_TeamResult.ShowTeamInfo();
        }
        if (m_HeartBeatResult != null)
        {
            bool heartBeat = RoomData.PlaySongMode == SongMode.HeartBeat;
            m_HeartBeatResult.gameObject.SetActive(heartBeat);
            if (heartBeat)
            {
                m_HeartBeatResult.InitHeartBeatResult();
            }
        }
        if (m_ComparePanel != null)
        {
            m_ComparePanel.SetActive(false);
        }

        base.OnShowWnd(wndData);
    }

    public void RequestCompareWithOther(RoomMark markInfo, RoomPlayer playerInfo)
    {
        RoomPlayer me = RoomData.Me;
        if (m_ComparePanel == null || me == null)
        {
            return;
        }
        m_ComparePanel.SetActive(true);
        m_CompareName.text = playerInfo.RoleName;
        ShowCounts(m_SelfCount, me.MarkInfo);
        ShowCounts(m_OtherCount, markInfo);
    }

    private void OnClickClose()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_QuitMarkAward() { m_nRoomType = (byte)RoomData.RoomType });
        RewardWndParam reward = RoomData.RoomEndReward;
        if (reward != null)
        {
            reward.m_OnHideReward = BackToRoom;
            UIMgr.ShowUISync(UIFlag.ui_reward, reward);
        }
        else
        {
            BackToRoom();
        }
    }

    /// <summary>
    /// The room is made ready for another match and its scene and window come back, the room's
    /// data and players kept.
    /// </summary>
    private static void BackToRoom()
    {
        RoomData.ResetRoom();
        SceneSwitchMgr.TrySwitch(new RoomSceneSwitch(RoomData.RoomType, null));
    }

    private static void ShowCounts(UILabel[] labels, RoomMark mark)
    {
        int[] counts = { mark.Perfect, mark.Cool, mark.Good, mark.Bad, mark.Miss };
        for (int i = 0; i < labels.Length && i < counts.Length; i++)
        {
            labels[i].text = counts[i].ToString();
        }
    }
}
