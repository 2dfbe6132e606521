/*
 * Runs the audition match on the shared match timeline. OnAwake hooks the server's mark and
 * room-end messages, OnMatchPrepare records whether the local player dances and schedules every
 * timed event through SetMatchEvent, and OnUpdate steps the animation once the match has started.
 * Rounds are scheduled only for a dancer; a non-dancer gets the quit button instead. Marks arrive
 * two ways: the animation passes the local round's mark to HandleRoundMark, which books it on the
 * board before reporting it, and other dancers' marks come in through OnSyncRoundMark. StageInfo
 * and StageDatail return the same AuditionStageInfo object.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

/// <summary>
/// The audition match. Its timeline is the traditional one of CHeartBeatMatch: a line runs across
/// each round, the arrows of the round are pressed, then Space on the check line; AuditionAnimation
/// judges the round and hands its mark here, which reports it to the server.
/// </summary>
public class AuditionMatch : CMatchBase
{
    [SerializeField]
    private AuditionAnimation m_Animation;

    [SerializeField]
    private Transform m_TimeLineShow;
    [SerializeField]
    private Transform m_TimeLineBegin;
    [SerializeField]
    private Transform m_TimeLineEnd;
    [SerializeField]
    private Transform m_CheckLine;
    [SerializeField]
    private Transform m_CheckEdgeRight;

    [SerializeField]
    private GameObject m_btnQuitRoom;

    private AuditionStageInfo mStageInfo = new AuditionStageInfo();

    public override CMatchStageInfo StageInfo
    {
        get { return mStageInfo; }
    }

    public AuditionStageInfo StageDatail
    {
        get { return mStageInfo; }
    }

    public bool IsDancer
    {
        get { return m_bIsDancer; }
    }

    public override void OnAwake()
    {
        base.OnAwake();
        // Both sync messages share one handler, which tells them apart by casting.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncEffectState, OnSyncRoundMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
    }

    public override void OnUpdate()
    {
        // The animation is stepped before the base update, and only once the match has started.
        if (IsStart)
        {
            m_Animation.OnUpdate();
        }
        base.OnUpdate();
    }

    private void OnMatchPrepare(bool isDancer)
    {
        m_bIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        // Only a non-dancer gets the quit button.
        m_btnQuitRoom.SetActive(!m_bIsDancer);
        SetMatchEvent();
    }

    private void OnMatchBegin()
    {
        mMatchOpen = true;
    }

    /// <summary>
    /// As CHeartBeatMatch's traditional time: the first rounds' line crosses in the preparation
    /// time, later ones at one round a line; a round is open from its start until the line has
    /// passed the check window.
    /// </summary>
    private void SetMatchEvent()
    {
        float fRoundTime = mStageInfo.RoundTime;
        float fOffset = mStageInfo.mOffset;
        // Example, RoundTime 2 and mOffset 9: the time adjusts by 7, iPrepare is (int)4.5 - 1 = 3
        // and fPrepareTime is 9 - 2 * 3 = 3.
        AddAdjustTime(fOffset - fRoundTime);

        float fTimeLenth = m_TimeLineEnd.position.x - m_TimeLineBegin.position.x;
        // The line's path from the check line to its end, plus from its begin to the show point.
        float fRichtDis = m_TimeLineEnd.position.x - m_CheckLine.position.x + m_TimeLineShow.position.x - m_TimeLineBegin.position.x;
        int iPrepare = (int)(fOffset / fRoundTime) - 1;
        float fPrepareTime = fOffset - fRoundTime * iPrepare;

        AddCountDown(fOffset - fRoundTime, MatchCountDown.TimeLine);
        float fDanceTime = fRoundTime * 4.0f;
        // With 9 against a dance time of 8, the dance prepares at 1; an offset shorter than four
        // rounds falls back to fPrepareTime.
        if (fOffset >= fDanceTime)
        {
            AddPrepareDance(fOffset - fDanceTime);
        }
        else
        {
            AddPrepareDance(fPrepareTime);
        }
        // A distance becomes time at one round per line length: with line length 10 and fRichtDis
        // 5 this adds 1, so fOffset is 10 and Go sounds at 9.7.
        fOffset += (fRichtDis * fRoundTime) / fTimeLenth;
        AddCountDown(fOffset - 0.3f, MatchCountDown.Go);
        AddStartDance(mStageInfo.mDanceTime);
        AddMatchEnd(mStageInfo.mMatchTime);
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        if (m_bIsDancer)
        {
            // The line first crosses at length over fPrepareTime (10 / 3), then from fPrepareTime
            // on at one line per round (10 / 2).
            m_Animation.TimeLineSpeed = fTimeLenth / fPrepareTime;
            AddAdjustSpeed(fPrepareTime, fTimeLenth / fRoundTime);

            // How long a round stays open: the line's time from the show point to the check edge,
            // at round speed.
            float fClickRound = ((m_CheckEdgeRight.position.x - m_TimeLineShow.position.x) * fRoundTime) / fTimeLenth;
            foreach (int round in mStageInfo.RoundInfoMap.Keys)
            {
                // Round r opens at fOffset + RoundTime * (r - 1), so round 1 at 10 and round 2 at
                // 12 in the example.
                float fBegin = fOffset + fRoundTime * (round - 1f);
                AddRound(fBegin, fBegin + fClickRound, round);
            }
        }

        foreach (CTaiguShowTime showTime in mStageInfo.ShowTimeList)
        {
            // Show times are given in round numbers and go through the same conversion.
            AddShowTimeBegin(fOffset + fRoundTime * (showTime.BeginTime - 1));
            AddShowTimeEnd(fOffset + fRoundTime * (showTime.EndTime - 1));
        }

        // Events are added out of time order (the match end before the rounds), so they are sorted
        // last.
        SortEvent();
    }

    private void AddAdjustSpeed(float ftime, float speed)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnAdjustSpeed";
        tle.m_Time = ftime;
        tle.pushParam(speed);
        AddEvent(tle);
    }

    private void AddRound(float fbegin, float fend, int index)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnRoundBegin";
        tle.m_Time = fbegin;
        tle.pushParam(index);
        AddEvent(tle);
        AddTimeEvent(fend, "OnRoundEnd");
    }

    /// <summary>
    /// Another dancer's round mark from the server.
    /// </summary>
    private void OnSyncRoundMark(GameMsgBase msgbase)
    {
        // pos stays -1 for any other message, which skips the board refresh and the effect.
        int pos = -1;
        int special = 0;
        GameMsg_S2C_SyncRoundMark roundMsg = msgbase as GameMsg_S2C_SyncRoundMark;
        GameMsg_S2C_SyncEffectState effectMsg = msgbase as GameMsg_S2C_SyncEffectState;
        if (roundMsg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, roundMsg.m_nDancerPos, roundMsg.m_nRound, roundMsg.m_nMark);
            pos = roundMsg.m_nDancerPos;
            special = roundMsg.m_nSpecial;
        }
        else if (effectMsg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, effectMsg.m_nDancerPos, effectMsg.m_nRound, effectMsg.m_nMark);
            pos = effectMsg.m_nDancerPos;
            special = effectMsg.m_nSpecial;
        }
        if (pos >= 0)
        {
            m_MarkBoard.RefreshMark(pos);
            PlayerBase playerObj = RoomData.GetRoomPlayerByPos(pos);
            if (playerObj != null)
            {
                playerObj.gameObject.SendMessage("OnBonusEffect", CommonFunc.CalcuPerfectBonus(special), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// The local round's mark, as CHeartBeatMatch.HandleRoundMarkTra reports a traditional round.
    /// </summary>
    public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt rank, int nContinuousPCount)
    {
        if (RoomData.Me != null)
        {
            // The mark is booked and shown locally before the report goes out.
            RoomData.Me.MarkInfo.ObtainMark(round, (uint)roundMark.Value);
            m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        }

        GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
        msg.m_nRound = (byte)round;
        // The rank goes both as the key rank and as the only entry of the round's rank list; each
        // value is cast down to a byte.
        msg.m_nKeyRank = (byte)rank.Value;
        msg.m_nMark = (uint)roundMark.Value;
        msg.m_nRoomType = (byte)RoomData.RoomType;
        msg.m_lstRoundRank.Add((byte)rank.Value);
        msg.m_strMD5Code = RoomData.CheckKey;
        NetworkMgr.SendMsg(msg);

        // The bonus level comes from the count of consecutive perfects, and the rank byte is read
        // as a BeatResultRank for the player's rank action.
        ContinuousBeatBonus bonusLV = CommonFunc.CalcuPerfectBonus(nContinuousPCount);
        PlayerBase playerObj = CommonLogicData.MainPlayer;
        if (playerObj != null)
        {
            playerObj.gameObject.SendMessage("OnBonusEffect", bonusLV, SendMessageOptions.DontRequireReceiver);
            playerObj.gameObject.SendMessage("OnRankAction", (BeatResultRank)(byte)rank.Value, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }
}
