/*
 * Runs a rhythm-mode match: on awake it registers handlers for server messages about round marks,
 * effect states and the various match-end results, and when the match is prepared it sets up
 * dancer-only objects and fills a timeline with events (countdowns, CG transitions, dance start,
 * one event per ball, round over, show-time windows), then sorts it. Each timeline event stores
 * the name of the handler method to call and its parameters. During play, HandleBeatMark and
 * HandleRoundMark take the local player's judged results, update the mark board and the lead
 * dancer, report to the server, and drive player animations through SendMessage. Two show-time
 * flags, set and cleared by timeline events, suppress rank actions while a show time is near or
 * running.
 */
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.FashionValue;


public class CRhythmMatch : CMatchBase
{
    [SerializeField]
    float m_RoundCountDuration = 4.5f;//numbering

    [SerializeField]
    RhythmAnimation m_Animation;

    /// <summary>
    /// Shared by both StageInfo and StageDatail; SetMatchEvent reads its round time, offset, speed
    /// factor, round list and show-time list.
    /// </summary>
    CRhythmStageInfo mStageInfo = new CRhythmStageInfo();

    [SerializeField]
    Camera m_OperatorCam;

    /// <summary>
    /// Set by OnShowTimeBegin and cleared by OnShowTimeEnd; while true, rank actions are not
    /// played.
    /// </summary>
    bool m_bIsShowTime = false;
    /// <summary>
    /// Set one round before a show time begins and cleared only in OnShowTimeEnd, so rank actions
    /// stop slightly before the show time itself starts.
    /// </summary>
    bool m_bStopMissForShowTime = false;

    [SerializeField]
    GameObject m_btnQuitRoom;

    [SerializeField]
    GameObject m_RankEffect;

    [SerializeField]
    GameObject m_EffectNormal;

    /// <summary>
    /// Last combo bonus level seen by HandleBeatMark; only a change of level triggers a report and
    /// an effect.
    /// </summary>
    ContinuousBeatBonus m_OldBeatBonus;
    /// <summary>
    /// Captured in OnMatchBegin; HandleBeatMark only reports effect changes when there is another
    /// dancer or any audience.
    /// </summary>
    int m_nPlayernCount = 0;
    int m_nAudienceCount = 0;

    #region 舞曲引导
    CMatchLeadDance mLeadDance = new CMatchLeadDance();
    #endregion

    public override CMatchStageInfo StageInfo
    {
        get { return mStageInfo; }
    }

    public CRhythmStageInfo StageDatail
    {
        get { return mStageInfo; }
    }

    #region 基础接口
    public override void OnAwake()
    {
        base.OnAwake();
        RegistRhythmMsg();
    }

    /// <summary>
    /// The ball animation and the lead dance only advance after the match has started; the base
    /// update always runs afterwards.
    /// </summary>
    public override void OnUpdate()
    {
        if (IsStart)
        {
            m_Animation.OnUpdate();
            mLeadDance.OnUpdate(DeltaTime);
        }
        base.OnUpdate();
    }
    #endregion 

    #region 节奏舞台消息
    /// <summary>
    /// 注册节奏舞台的消息
    /// </summary>
    void RegistRhythmMsg()
    {
        // Several different end messages (room end, both lantern stage ends, dance result) share
        // the OnRoomEnd handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncEffectState, OnEffectState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageEnd, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageMultiEnd, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_CommonDanceEndResult, OnLWStarPVEEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceResult, OnRoomEnd);
    }

    /// <summary>
    /// Applies a server-synced round mark for one dancer position: it stores the mark, refreshes
    /// the board, moves the dance lead to that dancer if they now top the board, and plays their
    /// rank and combo effects.
    /// </summary>
    void OnSyncRoundMark(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncRoundMark msg = msgbase as GameMsg_S2C_SyncRoundMark;

        if (msg != null)
        {
            //同步分数
            RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);

            m_MarkBoard.RefreshMark(msg.m_nDancerPos);

            //最高分玩家，引导他跳舞
            {
                if (m_MarkBoard.IsTopMark(msg.m_nDancerPos))
                {
                    mLeadDance.UpdateLead(msg.m_nDancerPos);
                }
            }

            //同步combo效果
            PlayerBase pb = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
            if (pb!=null)
            {
                // The message's special field is treated as a combo count and mapped to a bonus
                // level.
                ContinuousBeatBonus bonus = CalcComboBonus_RhythmMode(msg.m_nSpecial);
                if (m_bIsShowTime == false
                        && m_bStopMissForShowTime == false)
                {
                    // The rank is skipped during show time or just before it; DontRequireReceiver
                    // means no error if the object has no handler.
                    pb.gameObject.SendMessage("OnRankAction", (BeatResultRank)msg.m_nRank, SendMessageOptions.DontRequireReceiver);
                }
                pb.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver); 
            }
        }
    }
    #endregion

    /// <summary>
    /// Dancers get the operator camera and hit effects, while non-dancers get the quit button
    /// instead. m_bIsDancer must be set before SetMatchEvent, because ball events are scheduled
    /// only for dancers.
    /// </summary>
    void OnMatchPrepare(bool isDancer)
    {
        m_bIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        m_OperatorCam.gameObject.SetActive(isDancer);
        m_RankEffect.SetActive(isDancer);
        m_EffectNormal.SetActive(isDancer);
        m_btnQuitRoom.SetActive(!m_bIsDancer);
        SetMatchEvent();
    }

    /// <summary>
    /// The counts taken here decide later whether effect changes are sent to the server.
    /// </summary>
    void OnMatchBegin()
    {
        // 记录实际人数
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();

        mMatchOpen = true;

        // 初始化引导信息
        mLeadDance.InitLead();
    }

    #region 比赛事件设置
    /// <summary>
    /// Builds every timeline event from the stage info, with times measured from the timeline
    /// start. For example, with a round time of 2 and an offset of 10, Ready and the adjust event
    /// fall at 8 and Go falls at 9.7. Balls are spawned ahead of their hit time by their travel
    /// time (round time / mKSpeed), so the CG transition comes 2.7 seconds before the first ball
    /// appears.
    /// </summary>
    private void SetMatchEvent()
    {
        float fRoundTime = mStageInfo.RoundTime;
        float fOffset = mStageInfo.mOffset;

        AddCountDown(fOffset - fRoundTime, MatchCountDown.Ready);
        AddAdjustTime(fOffset - fRoundTime);
        AddCountDown(fOffset - 0.3f, MatchCountDown.Go);
        AddShowCG(fOffset - (fRoundTime / mStageInfo.mKSpeed) - 2.7f, "CGIn");

        float fPrepareTime = fRoundTime * 4.0f;//一般音乐开始播放4拍之前，舞者开始入场，所以如果配的offset小于4拍，就默认设备为4拍。
        // For example, a round time of 2 gives a prepare time of 8: an offset of 10 starts the
        // preparation at 2, while an offset of 6 falls back to one round before, at 4.
        if (fOffset >= fPrepareTime)
        {
            AddPrepareDance(fOffset - fPrepareTime);
        }
        else
        {
            AddPrepareDance(fOffset - fRoundTime);
        }

        AddStartDance(mStageInfo.mDanceTime);

        AddMatchEnd(mStageInfo.mMatchTime);

        AddShowCG(mStageInfo.mMatchTime - (fRoundTime / mStageInfo.mKSpeed), "CGOut");

        // The second argument is the song BPM relative to the default BPM.
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        //通过坐标与时间的关系，让球View运动
        if (m_bIsDancer)
        {
            // Ball speed is track length divided by travel time. For example, a track of 10 units,
            // a round time of 2 and an mKSpeed of 2 give a travel time of 1 and a speed of 10
            // units per second.
            float fTrackLength = m_Animation.TrackLength;// 轨迹长度
            float fPhotoTime = fRoundTime / mStageInfo.mKSpeed;// 出球时间
            float fBallSpeed = fTrackLength / fPhotoTime;
            m_Animation.BallSpeed = fBallSpeed;// 通过出现时间和轨迹长度，动态修改动画播放速度

            // Starting one travel time before the offset means a ball spawned at this time reaches
            // the hit point exactly on its beat.
            float fShowBallTime = fOffset - fPhotoTime;
            float fShowBallInterval = 0.5f;

            int nEmptyRoundCount = 0;// 连续空回合数
            bool bIsFirstBall = false;// 是否第一个球
            float fPreviousBallValidTime = fShowBallTime;//上一个有效球时间
            RhythmBallType ePreviousBallType = RhythmBallType.Begin;// 上一个球的球类型
            bool bPreviousBallIsEnd = false;// 上个球是否是EndCount结束类型
            int nPreviousBallEmptyCount = 0;// 上一个球之后几个空回合数
            float fBallWidth = 0f;

            //计算每回合方球的位置，并记录方球信息
            foreach (CRhythmRoundInfo roundInfo in mStageInfo.RoundInfoList)
            {
                // An all-empty round only advances time by one round and extends the run of empty
                // rounds.
                if (roundInfo.m_bAllEmpty)// 空回合
                {
                    fShowBallTime += fRoundTime;
                    nEmptyRoundCount++;
                }
                else// 非空回合
                {
                    // 比赛前，提前显示所有球并响铃，增加间隔时间
                    if (nEmptyRoundCount >= PlayerSetting.RhythmMode_AdjustRound)
                    {
                        AddAdjustTime(fShowBallTime - fShowBallInterval);
                    }

                    nEmptyRoundCount = 0;

                    if (roundInfo != null && roundInfo.BallList.Count > 0)
                    {
                        // 统计有效球个数
                        int possibleBallCount = 0;
                        foreach (RhythmBallType ballType in roundInfo.BallList)
                        {
                            if (CRhythmBallType.IsValid(ballType))
                            {
                                possibleBallCount++;
                            }
                        }

                        int currentBallCount = 0;
                        // Each slot takes an equal share of the round, so the slots always add up
                        // to one round time. For example, 4 slots in a round of 2 give 0.5 each.
                        fBallWidth = fRoundTime / roundInfo.BallList.Count;

                        foreach (RhythmBallType ballType in roundInfo.BallList)
                        {
                            // A valid ball is not emitted right away; it is held as the previous
                            // ball until the next valid ball, an End, or the end of the list
                            // decides its tail length. When the next valid ball arrives first, the
                            // held ball is emitted with a width of 0.
                            if (CRhythmBallType.IsValid(ballType))// 有效球
                            {
                                nPreviousBallEmptyCount = 0;

                                if (bPreviousBallIsEnd)// End类型处理
                                {
                                    bPreviousBallIsEnd = false;
                                    AddRoundBall(fPreviousBallValidTime, ePreviousBallType, 0.0f, bIsFirstBall, 0);
                                }
                                currentBallCount++;
                                bPreviousBallIsEnd = true;
                                fPreviousBallValidTime = fShowBallTime;
                                ePreviousBallType = ballType;
                                // This is true only when the ball is the last valid ball of its
                                // round.
                                bIsFirstBall = (currentBallCount == possibleBallCount) ? true : false;
                            }
                            else if (ballType == RhythmBallType.Empty)// 空白球
                            {
                                nPreviousBallEmptyCount++;
                            }
                            else if (ballType == RhythmBallType.End)// EndCount之后没有球了
                            {
                                nPreviousBallEmptyCount++;
                                if (bPreviousBallIsEnd)
                                {
                                    bPreviousBallIsEnd = false;
                                    AddRoundBall(fPreviousBallValidTime, ePreviousBallType, nPreviousBallEmptyCount * fBallWidth * fBallSpeed, bIsFirstBall, nPreviousBallEmptyCount);
                                }
                                nPreviousBallEmptyCount = 0;
                            }
                            fShowBallTime += fBallWidth;
                        }
                    }
                }
            }

            // Empty处理，最后回合填空数值增加的问题
            if (bPreviousBallIsEnd)
            {
                bPreviousBallIsEnd = false;
                AddRoundBall(fPreviousBallValidTime, ePreviousBallType, nPreviousBallEmptyCount * fBallWidth * fBallSpeed, bIsFirstBall, nPreviousBallEmptyCount);
            }

            // 回合结束处理
            float fRoundOverTime = fShowBallTime + fPhotoTime + fShowBallInterval;
            AddRoundOver(fRoundOverTime);
        }

        // 设置Show Time大球时间
        CRhythmShowTime showTimeInfo = null;
        // BeginTime and EndTime are round numbers counted from the offset, starting at 1. For
        // example, with BeginTime 5, EndTime 9, a round time of 2 and an offset of 10: stop-miss
        // at 16, show time 18 to 26, round count at 21.5, CGOut at 18 and CGIn at 23.3.
        for (int i = 0; i < mStageInfo.ShowTimeList.Count; i++)
        {
            showTimeInfo = mStageInfo.ShowTimeList[i];
            int nWrongTimeRoundCount = showTimeInfo.BeginTime - 2;
            if (nWrongTimeRoundCount < 0)
            {
                nWrongTimeRoundCount = 0;
            }
            AddStopMissForShowTime(fOffset + fRoundTime * nWrongTimeRoundCount);
            AddShowTimeBegin(fOffset + fRoundTime * (showTimeInfo.BeginTime - 1));
            AddShowTimeEnd(fOffset + fRoundTime * (showTimeInfo.EndTime - 1));

            AddRoundBeginCount(fOffset + fRoundTime * (showTimeInfo.EndTime - 1), i);

            AddShowCG(fOffset + fRoundTime * (showTimeInfo.BeginTime - 1), "CGOut");
            AddShowCG(fOffset + fRoundTime * (showTimeInfo.EndTime - 1) - 2.7f, "CGIn");
        }

        // Events are added out of time order (show-time events come after all balls), so they must
        // be sorted once everything is added.
        SortEvent();
    }

    /// <summary>
    /// Negative times are clamped to 0, so a transition that would fall before the timeline start
    /// fires immediately.
    /// </summary>
    private void AddShowCG(float offset, string cgFSMEvent)
    {
        TimeLineElement tleShowCG = new TimeLineElement();
        tleShowCG.m_functionName = "OnShowCG";
        tleShowCG.m_Time = offset > 0 ? offset : 0;

        tleShowCG.pushParam(cgFSMEvent);
        AddEvent(tleShowCG);
    }

    /// <summary>
    /// Schedules the count to start m_RoundCountDuration before fbegin; the second parameter is the
    /// index in the show-time list.
    /// </summary>
    private void AddRoundBeginCount(float fbegin, int round)
    {
        TimeLineElement tleRoundCount = new TimeLineElement();
        tleRoundCount.m_functionName = "OnRoundCountBegin";
        tleRoundCount.m_Time = fbegin - m_RoundCountDuration;
        tleRoundCount.pushParam(m_RoundCountDuration);
        tleRoundCount.pushParam(round);
        AddEvent(tleRoundCount);
    }

    /// <summary>
    /// The parameters are pushed in this order: ball type, tail length in track units,
    /// last-valid-in-round flag, and the number of empty slots.
    /// </summary>
    private void AddRoundBall(float ftime, RhythmBallType ballType, float fBallWidth, bool bkeyBall, int ballCount)
    {
        TimeLineElement tleBallBegin = new TimeLineElement();
        tleBallBegin.m_functionName = "OnAddRoundBall";
        tleBallBegin.m_Time = ftime;
        tleBallBegin.pushParam(ballType);
        tleBallBegin.pushParam(fBallWidth);
        tleBallBegin.pushParam(bkeyBall);
        tleBallBegin.pushParam(ballCount);
        AddEvent(tleBallBegin);
    }

    private void AddStopMissForShowTime(float ftime)
    {
        TimeLineElement tleStopMissForShowTimeBegin = new TimeLineElement();
        tleStopMissForShowTimeBegin.m_functionName = "OnStopMissForShowTime";
        tleStopMissForShowTimeBegin.m_Time = ftime;
        AddEvent(tleStopMissForShowTimeBegin);
    }

    void OnStopMissForShowTime(TimeLineElement tle)
    {
        m_bStopMissForShowTime = true;
    }

    /// <summary>
    /// Hides the dancer-only objects that OnMatchPrepare turned on.
    /// </summary>
    void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive(false);
        m_RankEffect.SetActive(false);
        m_EffectNormal.SetActive(false);
    }

    /// <summary>
    /// Notifies the players at positions 0 to 3, telling each one whether they currently top the
    /// mark board.
    /// </summary>
    private void OnShowTimeBegin(TimeLineElement tle)
    {
        m_bIsShowTime = true;

        for (int nPos = 0; nPos < 4; ++nPos)
        {
            PlayerBase pb = RoomData.GetRoomPlayerByPos(nPos);
            if (pb!=null)
            {
                pb.gameObject.SendMessage("OnShowTimeBegin",m_MarkBoard.IsTopMark(nPos), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnShowTimeEnd(TimeLineElement tle)
    {
        for (int nPos = 0; nPos < 4; ++nPos)
        {
            PlayerBase pb = RoomData.GetRoomPlayerByPos(nPos);
            if (pb!=null)
            {
                // RequireReceiver makes Unity log an error if a player object has no OnEndShowTime
                // handler.
                pb.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }

        // Clearing both flags lets rank actions play again.
        m_bIsShowTime = false;
        m_bStopMissForShowTime = false;
    }
    #endregion

    /// <summary>
    /// 处理节奏舞台的打击
    /// </summary>
    public void HandleBeatMark(int round, WrappedInt beatMark, WrappedInt comboCount)
    {
        // 更新分数
        if (RoomData.Me != null)
        {
            RoomData.Me.MarkInfo.ObtainMark(round, (uint)beatMark.Value);
            m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        }

        // 发消息通知，更新效果
        ContinuousBeatBonus bonus = CalcComboBonus_RhythmMode(comboCount.Value);
        if (m_OldBeatBonus != bonus)
        {
            m_OldBeatBonus = bonus;
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount.Value, (byte)round, RoomData.CheckKey)
                {
                    m_nRoomType = (byte)RoomData.RoomType
                });
            }

            PlayerBase pb = CommonLogicData.MainPlayer;
            if (pb != null)
            {
                pb.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("CRhythmMatch HandleBeatMark, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// 处理回合的排名和Rank
    /// </summary>
    public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt keyRank, System.Collections.Generic.List<WrappedInt> roundRank)
    {
        // 更新引导
        if (RoomData.Me != null)
        {
            if (m_MarkBoard.IsTopMark(RoomData.Me.RolePos))
            {
                mLeadDance.UpdateLead(RoomData.Me.RolePos);
            }
        }

        // 发消息通知，回合排名
        GameMsg_C2S_ReportRoundMark resultInfo = new GameMsg_C2S_ReportRoundMark();
        resultInfo.m_nRound = (byte)round;
        resultInfo.m_nKeyRank = (byte)keyRank.Value;
        resultInfo.m_nMark = (uint)roundMark.Value;
        resultInfo.m_nRoomType = (byte)RoomData.RoomType;
        foreach (var tmpRank in roundRank)
        {
            resultInfo.m_lstRoundRank.Add((byte)tmpRank.Value);
        }
        resultInfo.m_strMD5Code = RoomData.CheckKey;
        NetworkMgr.SendMsg(resultInfo);

        // 演出Rank动作
        if (m_bIsShowTime == false
            && m_bStopMissForShowTime == false)
        {
            PlayerBase pb = CommonLogicData.MainPlayer;
            if (pb != null)
            {
                pb.gameObject.SendMessage("OnRankAction", (BeatResultRank)(byte)keyRank.Value, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("CRhythmMatch HandleRoundMark, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// 根据combo次数换算出应该显示的特效效果
    /// </summary>
    /// <param name="comboCount"></param>
    /// <returns></returns>
    public static ContinuousBeatBonus CalcComboBonus_RhythmMode(int comboCount)
    {
        ContinuousBeatBonus bonus = ContinuousBeatBonus.None;

        if (comboCount >= 80)
        {
            bonus = ContinuousBeatBonus.Lv5;
        }
        else if (comboCount >= 50)
        {
            bonus = ContinuousBeatBonus.Lv4;
        }
        else if (comboCount >= 30)
        {
            bonus = ContinuousBeatBonus.Lv3;
        }
        else if (comboCount >= 10)
        {
            bonus = ContinuousBeatBonus.Lv2;
        }
        else if (comboCount >= 5)
        {
            bonus = ContinuousBeatBonus.Lv1;
        }

        return bonus;
    }

    /// <summary>
    /// Does the same as OnSyncRoundMark but plays no rank action, only the combo bonus effect.
    /// </summary>
    void OnEffectState(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncEffectState msg = msgbase as GameMsg_S2C_SyncEffectState;

        if (msg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
            m_MarkBoard.RefreshMark(msg.m_nDancerPos);

            if (m_MarkBoard.IsTopMark(msg.m_nDancerPos))
            {
                mLeadDance.UpdateLead(msg.m_nDancerPos);
            }

            PlayerBase pb = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
            if (pb!=null)
            {
                ContinuousBeatBonus bonus = CalcComboBonus_RhythmMode(msg.m_nSpecial);
                pb.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    #region 比赛逻辑

    /// <summary>
    /// Handler for the quit-room button, which is only shown to non-dancers.
    /// </summary>
    void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }

    public override bool ShowGuide()
    {
        return false;
    }
    #endregion
}
