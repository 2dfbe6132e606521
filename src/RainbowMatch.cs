/*
 * Runs one rhythm match on top of CMatchBase. On awake it registers handlers for server messages,
 * and OnMatchPrepare builds the timeline of countdowns, round bars, balls, UI hiding and show-time
 * events from the stage info. Timeline entries carry a handler name; handlers such as OnMatchEnd
 * and OnShowTimeBegin set the shared flags mMatchOpen, m_bIsShowTime and m_bStopMissForShowTime,
 * which gate rank animations and end handling. The local player's scores arrive through
 * HandleBeatMark and HandleRoundMark, which report to the server, while server sync messages
 * update other dancers' marks, the lead and bonus effects. When the room ends, each occupied
 * position gets a win or lose action, and a result screen chosen by room type is opened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Setting;

using GameMsgProcessor = PrideLor.Client.Network.NetMsgProcessor;
using GameMsgDefine = PrideLor.Client.Network.GameMsgType;
using GameMsgBase = PrideLor.Client.Network.GameMsgBase;
using SceneSwitchMgr = PrideLor.Client.Logic.Scene.SceneSwitchMgr;

using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using RoomDanceMode = PrideLor.Client.Common.RoomDanceMode;



public class RainbowMatch : CMatchBase
{
    // animation effect 
    [SerializeField]
    private RainbowAnimation m_Animation;
    
    [SerializeField]
    private Camera m_OperatorCam;

    [SerializeField]
    private Camera m_EffectCam;

    [SerializeField]
    private Transform m_BeginPos;

    [SerializeField]
    private Transform m_CheckPos;

    [SerializeField]
    private GameObject m_btnQuitRoom;

    /// <summary>
    /// Stage data read by SetMatchEvent: round time, offset, dance and match times, ball speed
    /// factor, the list of rounds and the list of show times.
    /// </summary>
    private CRainbowStageInfo mStageInfo = new CRainbowStageInfo();
    public override CMatchStageInfo StageInfo
    {
        get { return mStageInfo; }
    }

    /// <summary>
    /// Tracks the leading dancer: InitLead runs at match begin, UpdateLead runs whenever a position
    /// holds the top mark, and OnUpdate runs each frame once the match has started.
    /// </summary>
    private CMatchLeadDance mLeadDance = new CMatchLeadDance();

    /// <summary>
    /// Set in OnMatchPrepare. When false, the local player watches: the quit button is shown, no
    /// balls are scheduled, and OnRoomEnd closes the match itself.
    /// </summary>
    private bool mIsDancer;
    public bool IsDancer
    {
        get
        {
            return mIsDancer;
        }
    }

    /// <summary>
    /// True from OnMatchBegin until OnMatchEnd, or until OnRoomEnd for spectators; the rankings and
    /// result screen in OnRoomEnd only appear once it is false.
    /// </summary>
    private bool mMatchOpen = false;
    public bool MatchOpen
    {
        get { return mMatchOpen; }
    }

    /// <summary>
    /// While either this flag or m_bStopMissForShowTime is set, rank actions are not sent to player
    /// objects; OnShowTimeEnd clears both together.
    /// </summary>
    private bool m_bIsShowTime = false;
    private bool m_bStopMissForShowTime = false;
    /// <summary>
    /// Last combo bonus level of the local player; HandleBeatMark only reports and plays effects
    /// when the level differs from this.
    /// </summary>
    private ContinuousBeatBonus m_OldBeatBonus = ContinuousBeatBonus.None;
    /// <summary>
    /// Read in HandleBeatMark: an effect change goes to the server only when there is more than one
    /// player or at least one audience member.
    /// </summary>
    private int m_nPlayernCount;
    private int m_nAudienceCount;

    public override void OnAwake()
    {
        base.OnAwake();
        RegistAuditionMsg();
    }

    private void RegistAuditionMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgDefine.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
        NetObserver.AddNetMsgProcessor(GameMsgDefine.MSG_S2C_EndRoomSuc, OnRoomEnd);
		NetObserver.AddNetMsgProcessor(GameMsgDefine.MSG_S2C_SyncEffectState, OnEffectState);
        NetObserver.AddNetMsgProcessor(GameMsgDefine.MSG_S2C_LanternStageEnd, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgDefine.MSG_S2C_ChallengeStageEnd, OnGetChallengeStageEnd);
        NetObserver.AddNetMsgProcessor(GameMsgDefine.MSG_S2C_LanternStageMultiEnd, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgDefine.MSG_S2C_LWStar_CommonDanceEndResult, OnLWStarPVEEnd);
    }

    /// <summary>
    /// Applies another dancer's result sent by the server. It stores the mark, refreshes the board,
    /// and moves the lead if that position is now on top. Then it plays the rank action (outside
    /// show time and stop-miss) and the bonus effect on that player. The special field is treated
    /// as a combo count, so 30 gives Lv3.
    /// </summary>
    private void OnSyncRoundMark(GameMsgBase msg)
    {
        GameMsg_S2C_SyncRoundMark syncRoundMsg = msg as GameMsg_S2C_SyncRoundMark;

        RoomData.ChangeMark(RoleRoomType.Dancer, syncRoundMsg.m_nDancerPos, syncRoundMsg.m_nRound, syncRoundMsg.m_nMark);
        m_MarkBoard.RefreshMark(syncRoundMsg.m_nDancerPos);

        bool isTopMark = m_MarkBoard.IsTopMark(syncRoundMsg.m_nDancerPos);
        if (isTopMark)
        {
            mLeadDance.UpdateLead(syncRoundMsg.m_nDancerPos);
        }

        PlayerBase playerBase = RoomData.GetRoomPlayerByPos(syncRoundMsg.m_nDancerPos);
        if (playerBase != null)
        {
            ContinuousBeatBonus bous = CalcComboBonus(syncRoundMsg.m_nSpecial);
            if (!m_bIsShowTime && !m_bStopMissForShowTime)
            {
                playerBase.gameObject.SendMessage("OnRankAction", (BeatResultRank)syncRoundMsg.m_nRank, SendMessageOptions.DontRequireReceiver);
            }
            playerBase.gameObject.SendMessage("OnBonusEffect", bous, SendMessageOptions.DontRequireReceiver);
        }
    }

    //跳转舞团挑战返回胜利界面
    private void OnGetChallengeStageEnd(GameMsgBase msg)
    {
        // Only a Success result goes through the usual result flow; the other results show a tip,
        // then leave to the world scene.
        ScoreInfo tViewData = DanceGroupChallengeData.m_ScoreInfo;

        // With no score info the room is left at once, with empty back data.
        if (tViewData != null)
        {
            if (tViewData.m_nResType == ChallengeEndRes.Success)
            {
                OnRoomEnd(msg);
            }
            else
            {
                string tips = string.Empty;

                BackToWorldData BackData = new BackToWorldData();

                // Only ChallengeClose puts a second UI flag for the dance group screen into the
                // back data; the kick-out and removed results leave it empty. Any other result
                // shows an empty tip.
                if (tViewData.m_nResType == ChallengeEndRes.ChallengeClose)
                {
                    tips = SystemTips.GetTipsContent("Challenge_StageEndClose");
					ChallengeSwitchInfo mChallengeSwitchInfo = new ChallengeSwitchInfo(PrideLor.Client.Common.UIFlag.ui_mydancegroup, null);
					BackData.m_SecondFlagToWorld = mChallengeSwitchInfo;
                }
                else if (tViewData.m_nResType == ChallengeEndRes.KickOutGroup)
                {
                    tips = SystemTips.GetTipsContent("Challenge_StageEndKickOut");
                }
                else if (tViewData.m_nResType == ChallengeEndRes.GroupRemoved)
                {
                    tips = SystemTips.GetTipsContent("Challenge_StageEndRemoved");
                }

                // BackData goes along with ChallengeToWorld, which casts its object argument back
                // to BackToWorldData.
                TipsBoxMgr.ShowOKTipsBox(tips, ChallengeToWorld, BackData);
            }
        }
        else
        {
            BackToWorldData BackData = new BackToWorldData();
            ChallengeToWorld(BackData);
        }
    }


	//跳转
    private void ChallengeToWorld(object ob)
    {     
		// The argument must be a BackToWorldData or the cast throws. Room and challenge score data
		// are cleared before the world switch is requested.
		BackToWorldData BackData= (BackToWorldData)ob;

        //清除房间数据
        RoomData.DestroyRoom();

        //清除挑战的数据
        DanceGroupChallengeData.ClearChallengeScoreInfo();

        //跳转到大世界
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(PrideLor.Client.Common.UIFlag.ui_world, BackData));
    }


    /// <summary>
    /// Shared by the room end, lantern end, multi-lantern end and successful challenge end
    /// messages. A spectator whose match is still open closes it and clears the music here. After a
    /// quit it returns to the lobby. Otherwise, once mMatchOpen is false, each occupied position
    /// gets an end action with a win flag, and a result UI for the room type opens. A dancer whose
    /// match is still open gets nothing further from this call.
    /// </summary>
    private void OnRoomEnd(GameMsgBase msg)
    {
        if (!mIsDancer)
        {
            if (mMatchOpen)
            {
                mMatchOpen = false;
                ClearMusic();
            }
        }

        if (RoomData.HasQuit)
        {
            BackToLobby();
        }
        else
        {
            if (!mMatchOpen)
            {
                // Positions 0 to 3 are visited, and empty ones are skipped.
                for (int i = 0; i < 4; ++i)
                {
                    // 显示排名
                    PlayerBase playerBase = RoomData.GetRoomPlayerByPos(i);
                    if (playerBase != null)
                    {
                        bool win = false;

                        RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                        // Win rules: in Challenge every non-boss wins. In BigMama the boss wins
                        // when the stage is lost and everyone else when it is won. Otherwise
                        // single mode rewards first place, and team mode asks RoomData for the
                        // winning team.
                        if (RoomData.RoomType == CreateRoomType.Challenge)
                        {
                            if (player != null && player.IsBoss == false)
                            {
                                win = true;
                            }
                        }
                        else if (RoomData.RoomType == CreateRoomType.BigMama)
                        {
                            //大妈胜利
                            if (player != null)
                            {
                                //玩家是大妈
                                if (player.IsBoss == true)
                                {
                                    win = !DanceGroupBigMamaData.m_bCurStageWin;
                                }
                                else
                                {
                                    win = DanceGroupBigMamaData.m_bCurStageWin;
                                }
                            }
                        }
                        else
                        {
                            RoomDanceMode mode = RoomData.DanceMode;
                            if (mode == RoomDanceMode.SINGLE)
                            {
                                if (player != null && player.MarkInfo.Place == 1)
                                {
                                    win = true;
                                }
                            }
                            else if (player != null)
                            {
                                win = RoomData.IsWinnerTeam(player);
                            }

							// For the remaining room types these checks may then set win
							// regardless of place: a non-boss when the lantern result succeeded, a
							// boss when it failed.
							if (player!=null && !player.IsBoss && LanternData.m_IsSuc)
								{
									win  =true;
								}
												
							if (player!=null && player.IsBoss && !LanternData.m_IsSuc)
							{
								win  =true;
							}
                        }

                        ShowSettleDown(false);

                        // With RequireReceiver, Unity logs an error if the player object has no
                        // OnEndAction handler.
                        playerBase.gameObject.SendMessage("OnEndAction", win, SendMessageOptions.RequireReceiver);

                        // Only the local player hears the win or lose clip.
                        if (CommonLogicData.IsMainPlayer(playerBase.RoleAttr.RoleID))
                        {
                            AudioClip clip = win ? this.WinClip : this.LoseClip;
                            playerBase.gameObject.SendMessage("OnEndCheer", clip, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }

                // Single lantern rooms open the lantern score screen at once, and challenge rooms
                // open their ranking. Multi-player lantern rooms and every other type go through
                // ShowResult and its delay.
                if (RoomData.RoomType == CreateRoomType.Lantern)
                {
                    if (RoomData.IsSingle)
                    {
                        //显示灯光状态下的分数页面
                        UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_lanternstagescore, null, PrideLor.Client.Common.UIFlag.ui_rainbow);
                    }
                    else
                    {
                        MainCoroutine.mainCoroutine.StartCoroutine(ShowResult());
                    }
                }
                else if (RoomData.RoomType == CreateRoomType.Challenge)
                {
                    //显示舞团挑战的排行榜
                    UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_dancegroupchallengescore, null, PrideLor.Client.Common.UIFlag.ui_rainbow);
                }
                else
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(ShowResult());
                }
            }
        }
    }

    /// <summary>
    /// Seconds that ShowResult waits before opening the score UI; it stays zero unless
    /// SetShowResultDelayTime is called.
    /// </summary>
    float mShowResultDelayTime = 0.0f;
    public override void SetShowResultDelayTime(float delayTime)
    {
        mShowResultDelayTime = delayTime;
    }
    /// <summary>
    /// Gathers the dancers with a place above zero first, then waits mShowResultDelayTime seconds
    /// and opens the score UI with that list.
    /// </summary>
    IEnumerator ShowResult()
    {
        List<RoomPlayer> players = new List<RoomPlayer>();
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (player != null && player.MarkInfo.Place > 0)
            {
                players.Add(player);
            }
        }

        yield return new WaitForSeconds(mShowResultDelayTime);

        UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_score, players, PrideLor.Client.Common.UIFlag.ui_rainbow);
    }

    /// <summary>
    /// Does the same mark, board and lead update as OnSyncRoundMark, but only plays the bonus
    /// effect with no rank action. A message of another type is ignored.
    /// </summary>
    private void OnEffectState(GameMsgBase msg)
    {
        GameMsg_S2C_SyncEffectState syncEffetMsg = msg as GameMsg_S2C_SyncEffectState;

        if (syncEffetMsg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, syncEffetMsg.m_nDancerPos, syncEffetMsg.m_nRound, syncEffetMsg.m_nMark);
            m_MarkBoard.RefreshMark(syncEffetMsg.m_nDancerPos);

            bool isTopMark = m_MarkBoard.IsTopMark(syncEffetMsg.m_nDancerPos);
            if (isTopMark)
            {
                mLeadDance.UpdateLead(syncEffetMsg.m_nDancerPos);
            }

            PlayerBase playerBase = RoomData.GetRoomPlayerByPos(syncEffetMsg.m_nDancerPos);
            if (playerBase != null)
            {
                ContinuousBeatBonus bous = CalcComboBonus(syncEffetMsg.m_nSpecial);
                playerBase.gameObject.SendMessage("OnBonusEffect", bous, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// The animation and lead only advance once the match has started; the base update runs every
    /// frame either way.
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

    // 初始化比赛
    private void SetMatchEvent()
    {
        float roundTime = mStageInfo.RoundTime;
        float buffOffset = mStageInfo.mOffset;

        // 倒计时
        AddCountDown(buffOffset - mStageInfo.RoundTime, MatchCountDown.Ready);

        AddAdjustTime(buffOffset - mStageInfo.RoundTime);

        AddCountDown(buffOffset - 0.3f, MatchCountDown.Go);

        // 舞队开始control runnging
        float ind = roundTime * 4;

        // Prepare dance starts four rounds before the offset when the offset is at least that
        // long, otherwise one round before. For example, offset 10 with round 2 gives 2, and
        // offset 5 with round 2 gives 3.
        if (buffOffset >= ind)
        {
            AddPrepareDance(buffOffset - ind);
        }
        else
        {
            AddPrepareDance(buffOffset - roundTime);
        }

        AddStartDance(mStageInfo.mDanceTime);

        // 比赛结束
        AddMatchEnd(mStageInfo.mMatchTime);

        // 排队动作表现
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);


        if (mIsDancer)
        {
            // 节奏圈移动速度
            float fDistance = Mathf.Abs(m_CheckPos.position.x - m_BeginPos.position.x);
            // fTime is how long a ball travels from the begin position to the check position. With
            // distance 6, roundTime 2 and mKSpeed 2, fTime is 1 and the speed is 6 units per
            // second.
            float fTime = roundTime / mStageInfo.mKSpeed;
            float ballSpeed = fDistance / fTime;

            m_Animation.BallSpeed = ballSpeed;

            // A ball added at time t reaches the check position fTime later, so starting fTime
            // before the offset lands the first beat on it; from here time walks forward round by
            // round.
            float time = buffOffset - fTime;

            // Lead-in bars step back one round at a time from one round before time, while above
            // roundTime. With time 9 and round 2 they land at 7, 5 and 3.
            for (float f = time - roundTime; f > roundTime; f-= roundTime)
            {
                AddRoundBar(f);
            }

            float half = 0.5f;
            float checkTime = 0.1f;
            int count = 0;
            int index = 0;
            // count holds the number of consecutive empty rounds; index is the round's position in
            // the list, checked against the show times.
            foreach (RainbowRoundInfo item in mStageInfo.RoundInfoList)
            {
                if (item.m_bAllEmpty)
                {
                    time += roundTime;
                    count++;
                }
                else
                {
                    // Once the gap reaches AdjustRound rounds, the UI is hidden for the rest of it
                    // after its first AdjustRound rounds (none when the gap is just AdjustRound),
                    // shrunk 0.1 s at each end, unless that part falls inside show time. The time
                    // adjust runs half a second before the next filled round.
                    if (count >= SystemSetting.AdjustRound)
                    {
                        // Example with AdjustRound 2, roundTime 2, count 4 and time 20: result is
                        // 2 and ftime is 16, so the UI hides from 16.1 to 19.9 and the time adjust
                        // runs at 19.5.
                        int result = count - SystemSetting.AdjustRound;
                        float ftime = time - result * roundTime;
                        if (result > 0 && !InShowTime(index, mStageInfo.ShowTimeList))
                        {
                            AddHideUIBegin(ftime + checkTime);
                            AddHideUIEnd(time - checkTime);
                        }
                        AddAdjustTime(time - half);
                    }

                    count = 0;

                    // Each filled round gets a bar at its start time.
                    AddRoundBar(time);

                    if (item != null && item.BallList.Count > 0)
                    {
                        // Valid ball types are counted first so that the last valid ball of the
                        // round can be flagged as the key ball.
                        int keyCount = 0;
                        foreach (RainbowBallType type in item.BallList)
                        {
                            if (type > RainbowBallType.None && type < RainbowBallType.Max)
                            {
                                keyCount++;
                            }
                        }

                        int kIndex = 0;

                        // Every slot, valid or not, takes an equal share of the round, so invalid
                        // entries become rests. Four slots in a 2-second round start at +0, +0.5,
                        // +1 and +1.5.
                        float ofsetTime = roundTime / item.BallList.Count;

                        foreach (RainbowBallType type in item.BallList)
                        {
                            if (type > RainbowBallType.None && type < RainbowBallType.Max)
                            {
                                kIndex++;
                                bool keyBall = (kIndex == keyCount) ? true : false;
                                AddRoundBall(time, type, keyBall);
                            }
                            
                            time += ofsetTime;
                        }
                    }
                }

                index++;
            }

            // The round-over event, which switches off the operator and effect cameras, falls
            // fTime plus half a second after the end of the last round, after every ball of that
            // round has reached the check position.
            float lastRoundTime = time + fTime + 0.5f;
            AddRoundOver(lastRoundTime);
        }

        // Show-time rounds are numbered from 1 after the offset. With BeginTime 5, EndTime 8,
        // round 2 and offset 10, stop-miss starts at 16, show time at 18 and it ends at 24.
        // Stop-miss leads show time by one round but never starts before the offset.
        foreach (CRainbowShowTime item in mStageInfo.ShowTimeList)
        {
            int n = item.BeginTime - 2;
            if (n < 0)
            {
                n = 0;
            }
            AddStopMissForShowTime(buffOffset + roundTime * n);
            AddShowTimeBegin(buffOffset + roundTime * (item.BeginTime - 1));
            AddShowTimeEnd(buffOffset + roundTime * (item.EndTime - 1));
        }

        SortEvent();
    }

    /// <summary>
    /// Checks the round against each show-time range, both ends included, skips null entries, and
    /// returns true on the first hit.
    /// </summary>
    private bool InShowTime(int round, List<CRainbowShowTime> showTimeList)
    {
        bool result = false;

        CRainbowShowTime showTime = null;
        for (int i = 0; i < showTimeList.Count; i++)
        {
            showTime = showTimeList[i];
            if (showTime != null)
            {
                if (round >= showTime.BeginTime && round <= showTime.EndTime)
                {
                    result = true;
                    break;
                }
            }
        }

        return result;
    }

    // 不提示miss
    private void AddStopMissForShowTime(float ftime)
    {
        // Each Add helper wraps a handler name and a time in a TimeLineElement; ordering is left
        // to SortEvent.
        TimeLineElement item = new TimeLineElement();
        item.m_functionName = "OnStopMissForShowTime";
        item.m_Time = ftime;
        AddEvent(item);
    }

    // 增加节拍时间行 ,小球
    private void AddRoundBall(float ftime, RainbowBallType ballType, bool keyBall)
    {
        // The ball type and the key flag are pushed in that order as the OnRoundBall parameters.
        TimeLineElement item = new TimeLineElement();
        item.m_functionName = "OnRoundBall";
        item.m_Time = ftime;
        item.pushParam(ballType);
        item.pushParam(keyBall);
        AddEvent(item);
    }

    // 增加节拍条运行时间行
    private void AddRoundBar(float ftime)
    {
        TimeLineElement item = new TimeLineElement();
        item.m_functionName = "OnRoundBar";
        item.m_Time = ftime;
        AddEvent(item);
    }

    // 隐藏UI开始
    private void AddHideUIBegin(float ftime)
    {
        TimeLineElement item = new TimeLineElement();
        item.m_functionName = "OnHideUIBegin";
        item.m_Time = ftime;
        AddEvent(item);
    }

    // 隐藏UI结束
    private void AddHideUIEnd(float ftime)
    {
        TimeLineElement item = new TimeLineElement();
        item.m_functionName = "OnHideUIEnd";
        item.m_Time = ftime;
        AddEvent(item);
    }

    /// <summary>
    /// Records the role before SetMatchEvent, which reads mIsDancer to decide whether balls are
    /// scheduled. The play cameras are enabled only for dancers, and the quit button only for
    /// spectators.
    /// </summary>
    private void OnMatchPrepare(bool isDancer)
    {
        mIsDancer = isDancer;

        m_MarkBoard.InitBoard();
        m_OperatorCam.gameObject.SetActive(isDancer);
        m_EffectCam.gameObject.SetActive(isDancer);
        m_btnQuitRoom.SetActive(!mIsDancer);

        SetMatchEvent();
    }

    /// <summary>
    /// Opens the match; mMatchOpen gates both OnMatchEnd and the result display in OnRoomEnd.
    /// </summary>
    private void OnMatchBegin()
    {
        mMatchOpen = true;

        mLeadDance.InitLead();
    }

    /// <summary>
    /// Does its work only while the match is open: it closes the match and clears the music, then
    /// either returns to the lobby after a quit or shows the settle screen. Before the settle
    /// screen, only dancers send the end-room message. OnRoomEnd shows rankings and results only
    /// after this has cleared mMatchOpen.
    /// </summary>
    private void OnMatchEnd(TimeLineElement tle)
    {
        if (mMatchOpen)
        {
            mMatchOpen = false;

            ClearMusic();

            if (RoomData.HasQuit)
            {
                BackToLobby();
            }
            else
            {
                if (mIsDancer)
                {
                    NetworkMgr.SendMsg(new GameMsg_C2S_EndRoom()
                    {
                        m_nRoomType = (byte)RoomData.RoomType
                    });
                }

                ShowSettleDown(true);
            }
        }
    }

    private void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive(false);
        m_EffectCam.gameObject.SetActive(false);
    }

    /// <summary>
    /// Set one round before show time so that rank actions stop early; OnShowTimeEnd clears it.
    /// </summary>
    private void OnStopMissForShowTime(TimeLineElement tle)
    {
        m_bStopMissForShowTime = true;
    }

    /// <summary>
    /// Each present player is told whether it currently holds the top mark.
    /// </summary>
    private void OnShowTimeBegin(TimeLineElement tle)
    {
        m_bIsShowTime = true;

        for (int i = 0; i < 4; ++i)
        {
            PlayerBase playerBase = RoomData.GetRoomPlayerByPos(i);
            if (playerBase != null)
            {
                playerBase.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(i), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnShowTimeEnd(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase playerBase = RoomData.GetRoomPlayerByPos(i);
            if (playerBase != null)
            {
                playerBase.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }

        this.m_bIsShowTime = false;
        this.m_bStopMissForShowTime = false;
    }

    /// <summary>
    /// Adds the beat mark to the local player and refreshes its board entry. The combo count
    /// becomes a bonus level, and only a change of level sends a report (when other players or
    /// audience exist) and plays the bonus effect. For example, combo 9 to 10 moves from Lv1 to Lv2
    /// once.
    /// </summary>
    public void HandleBeatMark(int round, WrappedInt beatMark, WrappedInt comboCount)
    {
        if (RoomData.Me != null)
        {
            RoomData.Me.MarkInfo.ObtainMark(round, (uint)beatMark.Value);
            m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        }

        ContinuousBeatBonus bous = CalcComboBonus(comboCount.Value);
        if (m_OldBeatBonus != bous)
        {
            m_OldBeatBonus = bous;

            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount.Value, (byte)round, RoomData.CheckKey)
                {
                    m_nRoomType = (byte)RoomData.RoomType
                });
            }

            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                player.gameObject.SendMessage("OnBonusEffect", bous, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("RainbowMatch HandleBeatMark, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// Moves the lead to the local player if it tops the board, then reports the round, key rank,
    /// mark, per-beat ranks and check key to the server. Byte casts mean the round and each rank
    /// must lie in 0 to 255 to arrive unchanged. The rank action plays outside show time and
    /// stop-miss.
    /// </summary>
    public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt keyRank, List<WrappedInt> roundRank)
    {
        if (RoomData.Me != null)
        {
            bool top = m_MarkBoard.IsTopMark(RoomData.Me.RolePos);
            if (top)
            {
                this.mLeadDance.UpdateLead(RoomData.Me.RolePos);
            }
        }

        // 发送小节排名
        GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
        msg.m_nRound = (byte)round;
        msg.m_nKeyRank = (byte)keyRank.Value;
        msg.m_nMark = (uint)roundMark.Value;
        msg.m_nRoomType = (byte)RoomData.RoomType;

        foreach (WrappedInt item in roundRank)
        {
            msg.m_lstRoundRank.Add((byte)item.Value);
        }

        msg.m_strMD5Code = RoomData.CheckKey;
        NetworkMgr.SendMsg(msg);

        if (!m_bIsShowTime && !m_bStopMissForShowTime)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                player.gameObject.SendMessage("OnRankAction", (BeatResultRank)(byte)keyRank.Value, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("RainbowMatch HandleRoundMark, PlayerBase can not be null.");
            }
        }
    }
    private void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }
    #region 公共函数
    /// <summary>
    /// Thresholds are checked from the highest down: 0 to 4 gives None, 5 to 9 Lv1, 10 to 29 Lv2,
    /// 30 to 49 Lv3, 50 to 79 Lv4, and 80 or more Lv5. RainbowSound also uses this to pick combo
    /// clips.
    /// </summary>
    public static ContinuousBeatBonus CalcComboBonus(int comboCount)
    {
        ContinuousBeatBonus bous = ContinuousBeatBonus.None;
        if (comboCount >= 80)
        {
            bous = ContinuousBeatBonus.Lv5;
        }
        else if (comboCount >= 50)
        {
            bous = ContinuousBeatBonus.Lv4;
        }
        else if (comboCount >= 30)
        {
            bous = ContinuousBeatBonus.Lv3;
        }
        else if (comboCount >= 10)
        {
            bous = ContinuousBeatBonus.Lv2;
        }
        else if (comboCount >= 5)
        {
            bous = ContinuousBeatBonus.Lv1;
        }

        return bous;
    }
    public override bool ShowGuide()
    {
        return false;
    }
    #endregion
}
