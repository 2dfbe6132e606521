/*
 * Runs one heart-beat dance match on the client. It turns the stage's round-based timing data into
 * a sorted list of timed events, then reacts when those events fire and when server messages
 * arrive. OnMatchPrepare records whether the local player dances and calls SetMatchEvent, which
 * converts round numbers into seconds from RoundTime and a shifted offset. Phase handlers such as
 * OnSelectTimeBegin and OnTaiguTimeBegin set shared phase flags and switch the operator cameras.
 * The message handlers and the Handle* report methods read those flags to choose a mark-board
 * refresh and a combo-bonus formula, and they keep the last bonus level so that only changes are
 * reported and shown.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

public class CHeartBeatMatch : CMatchBase
{
#region Inspector Variables

    /// <summary>
    /// Shows and hides the partner-select items and plays the effect once dancers reach their team
    /// positions.
    /// </summary>
    [SerializeField] private HeartBeatSelectControl m_SelectControl;
	[SerializeField] private HeartBeatEffectControl m_EffectControl;
	
	/// <summary>
	/// Both note animations are ticked from OnUpdate, and only while the match has started.
	/// </summary>
	[SerializeField] private CHeartBeatTraAni m_TraAni;
	[SerializeField] private CHeartBeatTGAni m_TGAni;
	
	/// <summary>
	/// Operator cameras are active only for dancers, and only inside their own phase; select time,
	/// show time and OnRoundOver switch both of them off.
	/// </summary>
	[SerializeField] private GameObject m_TraOperatorCam;
	[SerializeField] private GameObject m_TGOperatorCam;
	
	/// <summary>
	/// Disabled for the length of the select window and enabled again when it ends.
	/// </summary>
	[SerializeField]private Camera m_SelectHideCam;
	
	[SerializeField] private HeartBeatMark m_HeartBeatMark;
	[SerializeField] private Animation m_ReadyAni;
	[SerializeField] private Animation m_GoAni;
    [SerializeField] private CShowTimeFx m_ShowTimeFx;
	

	[SerializeField] private GameObject m_SelectEffectPrefab;
	
	/// <summary>
	/// The x distance between these two points is the distance a taigu ball travels, and
	/// SetMatchEvent uses it to derive BallSpeed.
	/// </summary>
	[SerializeField] private Transform m_TGBeginPos;
	[SerializeField] private Transform m_TGCheckPos;
	
	/// <summary>
	/// The x positions of these points define the traditional track. SetMatchEvent can move the
	/// begin point to scale the track by mKSpeed.
	/// </summary>
	[SerializeField] private Transform m_TraTimeLineShow;
	[SerializeField] private Transform m_TraTimeLineBegin;
	[SerializeField] private Transform m_TraTimeLineEnd;
	[SerializeField] private Transform m_TraCheckLine;
	[SerializeField] private Transform m_TraCheckEdgeRight;

    [SerializeField] private GameObject m_btnQuitRoom;  //退出房间button

#endregion

	/// <summary>
	/// Set once the server ends partner selection, and cleared only in OnMatchPrepare. While it is
	/// true, mark updates refresh the heart-beat board instead of the normal board.
	/// </summary>
	private bool m_bAfterSelect;
	/// <summary>
	/// Set by the server's begin-select message. The select button acts only while both this flag
	/// and m_bIsSelectTime are true, so whichever of the two arrives second triggers it.
	/// </summary>
	private bool m_bIsStartSelect;
	/// <summary>
	/// Timeline select window. It also keeps InFreeTime false.
	/// </summary>
	private bool m_bIsSelectTime;
	/// <summary>
	/// A combo bonus is computed in OnSyncRoundMark only when exactly one of this flag and the next
	/// one is set.
	/// </summary>
	private bool m_bIsTaiguTime;
	private bool m_bIsTranditionTime;
    /// <summary>
    /// Set when the local player is on the winning side at room end, which makes InFreeTime false
    /// from then on.
    /// </summary>
    private bool m_bIsShowWinner;

	//记录之前的连击奖励
	private ContinuousBeatBonus m_OldBeatBonus;
    /// <summary>
    /// Bonus level from the last traditional round. HandleBeatMark uses it as a floor for a nonzero
    /// taigu combo until the level changes.
    /// </summary>
    private ContinuousBeatBonus m_TraBeatBonus;

	/// <summary>
	/// Captured in OnMatchBegin. Effect changes are reported to the server only when there is more
	/// than one dancer or at least one audience member.
	/// </summary>
	private int m_nPlayernCount;
	private int m_nAudienceCount;
	private int m_nValidRound;

	/// <summary>
	/// Returned by both StageInfo and StageDatail, so the two properties always share one object.
	/// </summary>
	private CHeartBeatStageInfo mStageInfo = new CHeartBeatStageInfo();
	private HeartBeatDancerPos m_HeartBeatDancerPos = new HeartBeatDancerPos();

	public override CMatchStageInfo StageInfo
	{
		get { return mStageInfo; }
	}
	public CHeartBeatStageInfo StageDatail
	{
		get { return mStageInfo; }
	}

	public override void OnAwake()
	{
		base.OnAwake();
		// Message handlers are registered once, when the component wakes.
		RegistHeartBeatModelMsg();
	}

	public override void OnUpdate()
	{
		if (IsStart)
		{
			// The animations and dancer positions advance before the base update runs.
			m_TraAni.OnUpdate();
			m_TGAni.OnUpdate();
			m_HeartBeatDancerPos.OnUpdate(DeltaTime);
		}
		base.OnUpdate();
	}

	void RegistHeartBeatModelMsg()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncEffectState, OnEffectState);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BeginToSelectPartner, OnStartSelectTime);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndToSelectPartner, OnEndSelectTime);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectPartner, OnSelectPartner);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateSweetValue, OnRefreshHeartBeatMark);
	}

	/// <summary>
	/// Example with RoundTime 2 and mOffset 9: the adjust time is 7, iPrepare is (int)4.5 - 1 = 3,
	/// and fPrepareTime is 9 - 6 = 3. fDanceTime is 8 and 9 ≥ 8, so prepare-dance fires at 1.
	/// Events are added in any order and sorted at the end.
	/// </summary>
	void SetMatchEvent()
	{
		//比赛数据
		float fRoundTime = mStageInfo.RoundTime;
		float fOffset = mStageInfo.mOffset;
		//调整开始跳舞(调出比赛数据调用时间的偏差)
		AddAdjustTime(fOffset-fRoundTime);

        // Scales the track length by mKSpeed. With End.x 10, Begin.x 0 and KSpeed 1.5, Begin.x
        // becomes 10 - 15 = -5, a length of 15. The new position is written back to the transform,
        // so every later read sees the scaled value.
        if (!Mathf.Approximately(mStageInfo.mKSpeed, 1.0f))
        {
            Vector3 pos = m_TraTimeLineBegin.position;
            pos.x = m_TraTimeLineEnd.position.x - (m_TraTimeLineEnd.position.x - m_TraTimeLineBegin.position.x) * mStageInfo.mKSpeed;
            m_TraTimeLineBegin.position = pos;
        }

		// One fTimeLenth of track equals one round of time. fRichtDis adds the check-line-to-end
		// span to the show-to-begin span.
		float fTimeLenth = m_TraTimeLineEnd.position.x - m_TraTimeLineBegin.position.x;
		float fRichtDis = m_TraTimeLineEnd.position.x - m_TraCheckLine.position.x + m_TraTimeLineShow.position.x - m_TraTimeLineBegin.position.x;

		// Whatever the offset, fPrepareTime lies between one and two rounds (a plain positive case
		// gives 3 for RoundTime 2), so the division by it further down has a positive divisor.
		int iPrepare = (int)(fOffset / fRoundTime) - 1;
		float fPrepareTime = fOffset - fRoundTime * iPrepare;
		//倒数时间
		AddCountDown(fOffset - fRoundTime, MatchCountDown.Ready);
		//准备跳舞时间
		float fDanceTime = fRoundTime * 4.0f;
		// If four rounds fit before the offset, dancers get a four-round lead-in; otherwise they
		// get fPrepareTime.
		if(fOffset >= fDanceTime)
			AddPrepareDance(fOffset - fDanceTime);
		else
			AddPrepareDance(fPrepareTime);
        //开始跳舞时间
		fOffset += ((fRichtDis* fRoundTime) / fTimeLenth);
        // fOffset has just been pushed back by the time a note takes to cover fRichtDis at one
        // track per round. For example, fRichtDis 5, fTimeLenth 10 and RoundTime 2 add 1 s. Go
        // shows 0.3 s before that, and every phase time below uses the shifted value.
        AddCountDown(fOffset - 0.3f, MatchCountDown.Go);
		AddStartDance(mStageInfo.mDanceTime);
		//比赛结束时间
		AddMatchEnd(mStageInfo.mMatchTime);
		//比赛状态
		OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);
		// Round numbers count from 1, so round N starts (N-1) rounds after fOffset. The stop-miss
		// marker sits one round before the select begin and is clamped at fOffset. For example,
		// BeginTime 1 gives -1, which becomes 0.
		foreach (HeartBeatSelectTime i in mStageInfo.SelectTimeList)
		{
			int iStart = i.BeginTime-2;
			if (iStart < 0)
				iStart = 0;
			AddStopMissForSelectTime(fOffset + (fRoundTime * iStart));
			//选择开始时间
			AddSelectTimeBegin(fOffset + (fRoundTime * (i.BeginTime-1)));
			//选择结束时间
			AddSelectTimeEnd(fOffset + (fRoundTime * (i.EndTime-1)));
		}
		// The end uses EndTime rather than EndTime-1, so the phase lasts through the whole last
		// round.
		foreach (HeartBeatTranditionalTime i in mStageInfo.TranditionalTimeList)
		{
			//传统时间
			//传统开始时间
			AddTranditionalTimeBegin(fOffset + (fRoundTime * (i.BeginTime-1)));
			AddTranditionalTimeEnd(fOffset + (fRoundTime * i.EndTime));
		} 
		foreach (HeartBeatTaiguTime i in mStageInfo.TaiguTimeList)
		{
			// Taigu begins one round earlier than round BeginTime would start.
			AddTaiguTimeBegin(fOffset + (fRoundTime * (i.BeginTime-2)));
			AddTaiguTimeEnd(fOffset + (fRoundTime * i.EndTime));
		}
		//判定条长度
		if (m_bIsDancer)
		{
			// The track first moves one length per fPrepareTime. At fPrepareTime, OnAdjustSpeed
			// switches it to one length per round.
			float fSpeed = fTimeLenth/(float)fPrepareTime;
			m_TraAni.TimeLineSpeed = fSpeed;

			fSpeed = fTimeLenth / fRoundTime;
			AddAdjustSpeed(fPrepareTime, fSpeed);

			float fEndTime = 0f;
			// fClichRound is the time a note takes to cross from the show point to the right check
			// edge.
			float fTGLenth = m_TraCheckEdgeRight.position.x - m_TraTimeLineShow.position.x;
			float fClichRound = (fTGLenth*fRoundTime) / fTimeLenth;
			float fTGBallLenth = Mathf.Abs(m_TGCheckPos.position.x - m_TGBeginPos.position.x);
			// Ball travel time shrinks as mKSpeed grows. For example, RoundTime 2 and KSpeed 2
			// give 1 s over the check distance.
			float fTGBallTime = fRoundTime / mStageInfo.mKSpeed;
			float fTGSpeed = fTGBallLenth / fTGBallTime;
			m_TGAni.BallSpeed = fTGSpeed;
			// Bars go backwards one round at a time from a round before the first ball's start,
			// while they stay later than RoundTime. For example, mOffset_2 10, RoundTime 2 and
			// KSpeed 1 give fBegin 8 and bars at 6 and 4.
			float fBegin = mStageInfo.mOffset_2 - fTGBallTime;
			for (float fStart = fBegin-fRoundTime; fStart > fRoundTime; fStart -= fRoundTime)
			{
				AddRoundBar(fStart);
			}

			// Margins in seconds. The adjust fires 0.5 s before the next ball, and the hidden span
			// is trimmed by 0.1 s at each end.
			float fChangeLine = 0.5f;
			float fAppearLine = 0.1f;
			// index counts consecutive all-empty taigu rounds since the last ball or traditional
			// start. allValid counts every entry visited and is checked against show-time rounds.
			int index = 0;
			int allValid = 0;
			foreach (KeyValuePair<int, HeartBeatRoundInfo> info in mStageInfo.RoundInfoMap)
			{
				if (info.Value.m_RoundType == TraditionalType.TradiTionStart)
				{
                    // A traditional round gets begin and end events. fBegin resets to that round's
                    // taigu start, so following taigu rounds continue from there.
                    fEndTime = fOffset + (fRoundTime * (info.Key - 1f));
					AddRound(fEndTime, fEndTime + fClichRound, info.Key);
                    fBegin = mStageInfo.mOffset_2 + fRoundTime * (info.Key - 1);
                    index = 0;
				}
				else if (info.Value.m_RoundType == TraditionalType.Taigu)
				{
					if ( info.Value.m_TaiguInfo.m_bAllEmpty )
					{
						// An empty round places nothing but still advances the ball clock by a
						// round.
						fBegin += fRoundTime;
						index++;
					}
					else
					{
						// After at least AdjustRound empty rounds, the UI is hidden across the
						// surplus gap (unless inside show time) and the time is adjusted before
						// the next ball. For example, AdjustRound 2, index 3, RoundTime 2 and
						// fBegin 20 hide the UI from 18.1 to 19.9 and adjust at 19.5.
						if (index >= SystemSetting.AdjustRound)
						{
							int adjustRoundsCount = index - SystemSetting.AdjustRound;
							float modifyPos = fBegin - adjustRoundsCount * fRoundTime;
							// This holds only when the gap exceeds 0.2 s, so zero surplus rounds
							// hide nothing.
							if (modifyPos + fAppearLine < fBegin - fAppearLine && !InShowTime(allValid, mStageInfo.ShowTimeList))
							{
								AddHideUIBegin(modifyPos + fAppearLine); 
								AddHideUIEnd(fBegin - fAppearLine);
							}
							AddAdjustTime(fBegin - fChangeLine);
						}
						index = 0;
						AddRoundBar(fBegin);
						if( info.Value.m_TaiguInfo != null && info.Value.m_TaiguInfo.BallList.Count > 0 )
						{
							// Counts the playable balls so the last one can be flagged as the key
							// ball.
							int iNotEmptyCount = 0;
							foreach (TaiguBallType ballType in info.Value.m_TaiguInfo.BallList)
							{
								if( (byte)ballType > (byte)TaiguBallType.Empty &&
									(byte)ballType < (byte)TaiguBallType.Invalid )
								{
									iNotEmptyCount++;
								}
							} 
							int iCur = 0;
							// Slots are evenly spaced, and empty slots still advance the time. For
							// example, four slots in a 2 s round fall 0.5 s apart, so fBegin ends
							// one full round later.
							float fTimeOffset = fRoundTime / info.Value.m_TaiguInfo.BallList.Count;
							foreach( TaiguBallType type in info.Value.m_TaiguInfo.BallList )
							{
								if((byte)type > (byte)TaiguBallType.Empty &&
									(byte)type < (byte)TaiguBallType.Invalid )
								{
									iCur++;
									bool bKeyBall = iCur == iNotEmptyCount?true:false;
									AddRoundBall(fBegin, type, bKeyBall, info.Key);
								}
								fBegin += fTimeOffset;
							}
						}

						// fEndTime ends as the finish of the last ball round or the start of the
						// last traditional round.
						fEndTime = fBegin;
					}
				}

				allValid++;
			}

			// The round-over event fires half a second after the last round's notes have had time
			// to cross.
			float fFinallyOver = fEndTime + fClichRound + 0.5f;
			AddRoundOver(fFinallyOver);
		}

		//展示时间
		foreach (HeartBeatShowTime i in mStageInfo.ShowTimeList)
		{
			// Show time is scheduled the same way as select time, with a stop-miss marker clamped
			// at fOffset.
			int iStart = i.BeginTime - 2;
			if (iStart < 0)
				iStart = 0;
			AddStopMissForShowTime(fOffset + (fRoundTime * iStart));
			//展示开始时间
			AddShowTimeBegin(fOffset + (fRoundTime * (i.BeginTime - 1)));
			//展示结束时间
			AddShowTimeEnd(fOffset + (fRoundTime * (i.EndTime - 1)));
		}

		// Needed because the events above were added out of time order.
		SortEvent();
	}

	/// <summary>
	/// True when round lies inclusively within any entry's BeginTime..EndTime. Null entries are
	/// skipped, and an empty list gives false.
	/// </summary>
	bool InShowTime(int round, List<HeartBeatShowTime> showTimeList) 
	{
		bool bInShowTime = false;
		HeartBeatShowTime heartBeatShowTime = null;
		for(int i = 0; i < showTimeList.Count; i ++) 
		{
			heartBeatShowTime = showTimeList[i];
			if(heartBeatShowTime != null && round >= heartBeatShowTime.BeginTime && round <= heartBeatShowTime.EndTime) 
			{
				bInShowTime = true;
				break;
			}
		}
		return bInShowTime;
	}
    #region 比赛中的事件
	/// <summary>
	/// Each helper queues a TimeLineElement carrying a handler name and a time. Pushed parameters
	/// are read back by index in push order.
	/// </summary>
	void AddStopMissForShowTime(float ftime)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnStopMissForShowTime";
		tle.m_Time = ftime;
		AddEvent(tle);
	}
	void AddStopMissForSelectTime(float ftime)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnStopMissForSelectTime";
		tle.m_Time = ftime;
		AddEvent(tle);
	}
	void AddSelectTimeBegin(float fbegin)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnSelectTimeBegin";
		tle.m_Time = fbegin;
		AddEvent(tle);
	}
	void AddSelectTimeEnd(float fbegin)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnSelectTimeEnd";
		tle.m_Time = fbegin;
		AddEvent(tle);
	}
	void AddTranditionalTimeBegin(float fbegin)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnTranditionalTimeBegin";
		tle.m_Time = fbegin;
		AddEvent(tle);
	}
	void AddTranditionalTimeEnd(float fbegin)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnTranditionalTimeEnd";
		tle.m_Time = fbegin;
		AddEvent(tle);
	}
	void AddTaiguTimeBegin(float fbegin)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnTaiguTimeBegin";
		tle.m_Time = fbegin;
		AddEvent(tle);
	}
	void AddTaiguTimeEnd(float fbegin)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnTaiguTimeEnd";
		tle.m_Time = fbegin;
		AddEvent(tle);
	}
	void AddHideUIBegin(float ftime)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnHideUIBegin";
		tle.m_Time = ftime;
		AddEvent(tle);
	}
	void AddHideUIEnd(float ftime)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnHideUIEnd";
		tle.m_Time = ftime;
		AddEvent(tle);
	}
	/// <summary>
	/// Parameters are pushed as ball type, key-ball flag, then round key.
	/// </summary>
	void AddRoundBall(float ftime, TaiguBallType ballType, bool keyBall, int index)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnRoundBall";
		tle.m_Time = ftime;
		tle.pushParam(ballType);
		tle.pushParam(keyBall);
		tle.pushParam(index);
		AddEvent(tle);
	}
	void AddRoundBar(float ftime)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnRoundBar";
		tle.m_Time = ftime;
		AddEvent(tle);
	}
	void AddAdjustSpeed(float ftime, float speed)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnAdjustSpeed";
		tle.m_Time = ftime;
		tle.pushParam(speed);
		AddEvent(tle);
	}
	/// <summary>
	/// Queues a begin event carrying the round index and a separate end event with no parameters.
	/// </summary>
	void AddRound(float fbegin, float fend, int index)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnRoundBegin";
		tle.m_Time = fbegin;
		tle.pushParam(index);
		AddEvent(tle);

		tle = new TimeLineElement();
		tle.m_functionName = "OnRoundEnd";
		tle.m_Time = fend;
		AddEvent(tle);
	}
	void OnRoundOver()
	{
		m_TraOperatorCam.SetActive(false);
		m_TGOperatorCam.SetActive(false);
	}
#endregion
//======================================================================
    #region MatchBase
	void OnMatchPrepare(bool isDancer)
	{
		// Must run before any queued event fires, because SetMatchEvent reads m_bIsDancer to
		// decide whether to schedule round bars and balls.
		m_bIsDancer = isDancer;
        m_MarkBoard.InitBoard();
		m_bAfterSelect = false;
		m_bIsStartSelect = false;
        m_bIsShowWinner = false;
		
		m_TraOperatorCam.SetActive(m_bIsDancer);
		m_TGOperatorCam.SetActive(false);
        m_btnQuitRoom.SetActive(!m_bIsDancer);
		SetMatchEvent();
	}
	
	void OnMatchBegin()
	{
		// Counts are taken once here. Later joins or leaves do not change whether effect changes
		// are reported.
		m_nPlayernCount = RoomData.DancerCount();
		m_nAudienceCount = RoomData.AudienceCount();
        mMatchOpen = true;
		m_HeartBeatDancerPos.InitDancerPos();
	}

	void OnStartCountDown(TimeLineElement tle)
	{
		// Parameter 0 is unboxed as a byte and then cast. Go also hides the Ready animation.
		MatchCountDown countType = (MatchCountDown)(byte)tle.GetParamByIndex(0);
		if (countType == MatchCountDown.Ready)
		{
			m_ReadyAni.gameObject.SetActive(true);
			m_ReadyAni.Play();
		}
		else if (countType == MatchCountDown.Go)
		{
			m_ReadyAni.gameObject.SetActive(false);
			m_GoAni.gameObject.SetActive(true);
			m_GoAni.Play();
		}
	}
	
	void OnPrepareDance(TimeLineElement tle)
	{
		// Room positions 0 to 3 are visited, and empty seats are skipped.
		for (int i = 0; i < 4; i++)
		{
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
			if (playerObj != null)
			{
				playerObj.gameObject.SendMessage("OnPrepareDance", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnStartDance(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
			if (playerObj != null)
			{
				playerObj.gameObject.SendMessage("OnStartDance", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

    //【弃用】无效果  开始可选择不丢失判定
    void OnStopMissForSelectTime(TimeLineElement tle)
    {
    }

	void OnSelectTimeBegin(TimeLineElement tle)
	{
		// Clears the other phase flags so combo bonuses stop during selection. The camera is fixed
		// only when the player has not already fixed it.
		m_bIsSelectTime = true;
		m_bIsTaiguTime = false;
		m_bIsTranditionTime = false;
        
		m_TGOperatorCam.SetActive(false);
		m_TraOperatorCam.SetActive(false);
		
		m_SelectHideCam.enabled = false;

		m_EffectControl.OnSelectTimeBegin();
		for (int i = 0; i < 4; i++)
		{
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
			if (playerObj != null)
			{
				playerObj.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
				playerObj.gameObject.SendMessage("OnSelectTimeBegin", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (!PlayerSetting.FixedCamera && CSceneBehaviour.Current != null)
		{
			CSceneBehaviour.Current.CameraFixed(true);
		}

		ShowSelectBtn();
	}
	
	void OnSelectTimeEnd(TimeLineElement tle)
	{
		// Only the timeline flag is cleared here; m_bIsStartSelect is cleared by the server's end
		// message.
		m_bIsSelectTime = false;
		m_SelectHideCam.enabled = true;

		m_EffectControl.OnSelectTimeEnd();
		for (int i = 0; i < 4; i++)
		{
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
			if (playerObj != null)
			{
				playerObj.gameObject.SendMessage("OnSelectTimeEnd", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (!PlayerSetting.FixedCamera && CSceneBehaviour.Current != null)
		{
			CSceneBehaviour.Current.CameraFixed(false);
		}

		SetCamera(null);
		
		HideSelectBtn();
	}
	
    //【弃用】无效果 
	void OnStopMissForShowTime(TimeLineElement tle)
	{
	}
	
	void OnShowTimeBegin(TimeLineElement tle)
	{
		// Picks the effect for GIRL_107 if that team won, and for BOY_006 in every other case.
		m_bIsTaiguTime = false;
		m_bIsTranditionTime = false;
        
		m_TGOperatorCam.SetActive(false);
		m_TraOperatorCam.SetActive(false);

        //show time特效
        if (m_ShowTimeFx != null)
        {
            m_ShowTimeFx.Play();
        }

		if (RoomData.IsHeartBeatWinner((byte)HeartBeatTeam.GIRL_107))
		{
			m_EffectControl.OnShowTimeBegin((int)HeartBeatTeam.GIRL_107);
		}
		else
		{
			m_EffectControl.OnShowTimeBegin((int)HeartBeatTeam.BOY_006);
		}

		for (int i = 0; i < 4; i++)
		{
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
			if (playerObj != null)
			{
				// Each position gets its own top-mark flag.
				playerObj.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(i), SendMessageOptions.DontRequireReceiver);
				playerObj.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
				
			}
		}

		if (CSceneBehaviour.Current != null)
		{
			CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
		}
	}
	
	void OnShowTimeEnd(TimeLineElement tle)
	{
		m_EffectControl.OnShowTimeEnd();
		for (int i = 0; i < 4; i++)
		{
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
			if (playerObj != null)
			{
				// RequireReceiver makes Unity log an error for any player without an OnEndShowTime
				// handler.
				playerObj.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
			}
		}
		if (CSceneBehaviour.Current != null)
		{
			CSceneBehaviour.Current.SendMessage("OnEndShowTime");
		}
	}
	
	void OnTranditionalTimeBegin(TimeLineElement tle)
	{
		m_bIsTranditionTime = true;
		// Like the taigu handler below, it sets the phase flag and shows the operator camera only
		// for dancers.
		m_TraOperatorCam.SetActive(m_bIsDancer);
	}
	
	void OnTranditionalTimeEnd(TimeLineElement tle)
	{
		m_bIsTranditionTime = false;
		m_TraOperatorCam.SetActive(false);
	}
	
	void OnTaiguTimeBegin(TimeLineElement tle)
	{
		m_bIsTaiguTime = true;
		m_TGOperatorCam.SetActive(m_bIsDancer);
	}
	
	void OnTaiguTimeEnd(TimeLineElement tle)
	{
		m_bIsTaiguTime = false;
		m_TGOperatorCam.SetActive(false);
	}

	void OnPlayAnimation(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
			if (playerObj != null)
			{
				// The whole timeline element is forwarded so that each player reads its own
				// parameters.
				playerObj.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnBlendAnimation(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
			if (playerObj != null)
			{
				playerObj.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnRemoveAnimation(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
			if (playerObj != null)
			{
				playerObj.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void ShowSelectEffect(Transform fromTrans, Transform toTrans)
	{
		// Spawned at the selector. If the prefab has no HeartBeatSelectEffect, the object is
		// destroyed.
		GameObject selectEffectObj = (GameObject)GameObject.Instantiate(m_SelectEffectPrefab, fromTrans.position,
		                                                                Quaternion.identity);
		if (selectEffectObj != null)
		{
			HeartBeatSelectEffect selectEffectCpn = selectEffectObj.GetComponent<HeartBeatSelectEffect>();
			if (selectEffectCpn != null)
			{
				selectEffectCpn.StartSpringPos(toTrans);
			}
			else
			{
				GameObject.Destroy(selectEffectObj);
			}
		}
	}

	void ShowSelectBtn()
	{
		// With two dancers, the first other player found is chosen automatically and sent to the
		// server, or 0 if none is found. A single dancer only logs, and three or more get the
		// select UI.
		if (m_bIsSelectTime && m_bIsStartSelect)
		{
			if (RoomData.DancerCount() == 2)
			{
				uint partnerID = 0;
				for (int i = 0; i < 4; i++)
				{
					PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
					if (playerObj != null && playerObj.RoleAttr.RoleID != CommonLogicData.MainPlayerID)
					{
						partnerID = playerObj.RoleAttr.RoleID;
						break;
					}
				}
				NetworkMgr.SendMsg(new GameMsg_C2S_SelectPartner()
				                     	{
				                     		m_PartnerID = partnerID,
				                     	});
			}
			else if (RoomData.DancerCount() == 1)
			{
				Debug.Log("CHeartBeatMatch ShowSelectBtn, RoomData.DancerCount() == 1");
			}
			else
			{
				m_SelectControl.ShowSelectItem();
			}
		}
	}
	
	void HideSelectBtn()
	{
		m_SelectControl.HideSelectItem();
	}

	void ShowSelectEndEffect()
	{
		m_SelectControl.ShowSelectEffect();
	}

	/// <summary>
	/// Passing null releases the camera focus.
	/// </summary>
	void SetCamera(Transform trans)
	{
		if (CSceneBehaviour.Current != null)
		{
			if (trans != null)
			{
				CSceneBehaviour.Current.CameraInFocus(trans);
			}
			else
			{
				CSceneBehaviour.Current.CameraNoFocus();
			}
		}
	}
	#endregion

//======================================================================
	// 当前房间活动发生变化，重新发Mark
	#region Msg
	void OnSyncRoundMark(GameMsgBase msgbase)
	{
		// Marks update first, so the board refresh reads the new value. The taigu formula applies
		// in taigu time and the perfect-count formula in traditional time; otherwise the level is
		// None.
		var msg = msgbase as GameMsg_S2C_SyncRoundMark;

		if (msg != null)
		{
			RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
			if (m_bAfterSelect)
			{
				m_MarkBoard.RefreshHeartBeatMark(msg.m_nDancerPos);
			}
			else
			{
				m_MarkBoard.RefreshMark(msg.m_nDancerPos);
			}
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
			if (playerObj != null)
			{
                ContinuousBeatBonus bonusLV = ContinuousBeatBonus.None;
				if (m_bIsTaiguTime && !m_bIsTranditionTime)
				{
					bonusLV = CalcuTaiguComboBonus(msg.m_nSpecial);
				}
				else if (m_bIsTranditionTime && !m_bIsTaiguTime)
				{
					bonusLV = CommonFunc.CalcuPerfectBonus(msg.m_nSpecial);
				}
				playerObj.gameObject.SendMessage("OnBonusEffect", bonusLV, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	protected override void OnRoomEnd(GameMsgBase msgbase)
    {
		// Audience members close the match and stop the music here. A dancer reaches the results
		// branch only if mMatchOpen is already false.
		if (!m_bIsDancer && mMatchOpen)
		{
            mMatchOpen = false;
			ClearMusic();
		}

        if (RoomData.HasQuit)
        {
            BackToLobby();
        }
		else if(!mMatchOpen)
		{
			// Ends as the team of the last winning position found, or NONE when no position won.
			HeartBeatTeam teamRank = HeartBeatTeam.NONE;
			for (int i = 0; i < 4; i++)
			{
				PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
				if (playerObj != null)
				{
					bool bWinner = false;
                    RoomPlayer side = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer,i);
                    if (RoomData.IsHeartBeatWinner((byte)side.HBTeam))
					{
						bWinner = true;
						teamRank = side.HBTeam;
					}
                    ShowSettleDown(false);

					playerObj.gameObject.SendMessage("OnEndAction", bWinner, SendMessageOptions.DontRequireReceiver);
					
					if (CommonLogicData.IsMainPlayer(playerObj.RoleAttr.RoleID))
					{
						AudioClip endCheerClip = bWinner ? WinClip : LoseClip;
						playerObj.gameObject.SendMessage("OnEndCheer", endCheerClip, SendMessageOptions.DontRequireReceiver);
						if (bWinner)
                        {
                            m_bIsShowWinner = true;
                        }
					}
				}
			}
			UIMgr.HideUI(UIFlag.ui_heartbeat);
            
            m_EffectControl.ShowWinnerEffect((byte)teamRank);
            // Results are shown by a coroutine on the shared MainCoroutine runner.
            MainCoroutine.mainCoroutine.StartCoroutine(ShowResult());
            
		}
	}

	void OnEffectState(GameMsgBase msgbase)
	{
		var msg = msgbase as GameMsg_S2C_SyncEffectState;
		if (msg != null)
		{
			RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
			// 需要刷新房主界面的数据
			if (m_bAfterSelect)
			{
				m_MarkBoard.RefreshHeartBeatMark(msg.m_nDancerPos);
			}
			else
			{
				m_MarkBoard.RefreshMark(msg.m_nDancerPos);
			}

			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
			if (playerObj != null)
			{
				// Unlike OnSyncRoundMark, this always uses the taigu combo formula, whatever the
				// phase.
				ContinuousBeatBonus bonusLV = CalcuTaiguComboBonus(msg.m_nSpecial);
				playerObj.gameObject.SendMessage("OnBonusEffect", bonusLV, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnStartSelectTime(GameMsgBase msgbase)
	{
		m_bIsStartSelect = true;
		ShowSelectBtn();
	}

	void OnEndSelectTime(GameMsgBase msgbase)
	{
		// From here, mark refreshes switch to the heart-beat board. The marks and board are reset
		// before dancers move to team positions, and ShowSelectEndEffect is called back
		// afterwards.
		m_bIsStartSelect = false;
		m_bAfterSelect = true;
		HideSelectBtn();

		for (int i = 0; i < 4; i++)
		{
			PlayerBase playerObj = RoomData.GetRoomPlayerByPos(i);
			if (playerObj != null)
			{
				playerObj.gameObject.SendMessage("OnSelectTimeEndMsg", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		m_HeartBeatMark.InitHeartBeatMark();
		m_MarkBoard.InitHeartBeatMarkBoard();
		m_HeartBeatDancerPos.HeartBeatTeamPos(ShowSelectEndEffect);
	}

	void OnSelectPartner(GameMsgBase msgbase)
	{
		// Selection effects show only while both the server and timeline windows are open.
		if (m_bIsStartSelect && m_bIsSelectTime)
		{
			var msg = msgbase as GameMsg_S2C_SelectPartner;
			if (msg != null)
			{
				PlayerBase selecter = RoomData.GetRoomPlayerByID(msg.m_SelectorID);
				PlayerBase partner = RoomData.GetRoomPlayerByID(msg.m_PartnerID);
				if (selecter != null && partner != null)
				{
					ShowSelectEffect(selecter.cachedTransform, partner.cachedTransform);
				}
			}
		}
	}

	void OnRefreshHeartBeatMark(GameMsgBase msgbase)
	{
		m_HeartBeatMark.SetHeartBeatMark();
	}
    #endregion


    #region Send Msg

	/// <summary>
	/// A nonzero combo that falls below the last traditional bonus keeps that bonus level. A report
	/// and effect happen only when the level changes. For example, with the floor at Lv2, combo 6
	/// stays at Lv2 and nothing happens; combo 0 gives None, clears the floor and reports.
	/// </summary>
	public void HandleBeatMark(int round, WrappedInt beatMark, WrappedInt comboCount)
	{
		if (RoomData.Me != null)
		{
			RoomData.Me.MarkInfo.ObtainMark(round, (uint)beatMark.Value);
			if (m_bAfterSelect)
			{
				m_MarkBoard.RefreshHeartBeatMark(RoomData.Me.RolePos);
			}
			else
			{
				m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
			}
		}
		
		ContinuousBeatBonus bonusLV = CalcuTaiguComboBonus(comboCount.Value);
		if (comboCount.Value != 0 && bonusLV < m_TraBeatBonus)
		{
			bonusLV = m_TraBeatBonus;
		}
		if (m_OldBeatBonus != bonusLV)
		{
            m_TraBeatBonus = ContinuousBeatBonus.None;
			m_OldBeatBonus = bonusLV;
			if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
			{
				GameMsg_C2S_ReportEffectChange msg = new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount.Value, (byte)round, RoomData.CheckKey);
				NetworkMgr.SendMsg(msg);
			}
			PlayerBase playerObj = CommonLogicData.MainPlayer;
			if (playerObj != null)
			{
				playerObj.gameObject.SendMessage("OnBonusEffect", bonusLV, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				UnityEngine.Debug.LogError("CHeartBeatMatch HandleBeatMark, PlayerBase can not be null.");
			}
		}
	}

	/// <summary>
	/// The round number and every rank are truncated to a byte before sending.
	/// </summary>
	public void HandleRoundMarkTG(int round, WrappedInt roundMark, WrappedInt keyRank, List<WrappedInt> roundRank)
	{
		++m_nValidRound;

		GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
		msg.m_nRound = (byte)round;
		msg.m_nKeyRank = (byte)keyRank.Value;
		msg.m_nMark = (uint)roundMark.Value;
		foreach (WrappedInt roundrank in roundRank)
		{
			msg.m_lstRoundRank.Add((byte)roundrank.Value);
		}
		msg.m_strMD5Code = RoomData.CheckKey;
		NetworkMgr.SendMsg(msg);
	}

	/// <summary>
	/// Reports the single rank as both the key rank and the only list entry. Both bonus fields are
	/// set, so HandleBeatMark does not report the same level again.
	/// </summary>
	public void HandleRoundMarkTra(int round, WrappedInt roundMark, WrappedInt rank, int nContinuousPCount)
	{
		++m_nValidRound;
		
		if (RoomData.Me != null)
		{
			RoomData.Me.MarkInfo.ObtainMark(round, (uint)roundMark.Value);
			if (m_bAfterSelect)
			{
				m_MarkBoard.RefreshHeartBeatMark(RoomData.Me.RolePos);
			}
			else
			{
				m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
			}
		}	
		
		GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
		msg.m_nRound = (byte)round;
		msg.m_nKeyRank = (byte)rank.Value;
		msg.m_nMark = (uint)roundMark.Value;
		msg.m_lstRoundRank.Add((byte)rank.Value);
		
		msg.m_strMD5Code = RoomData.CheckKey;
		NetworkMgr.SendMsg(msg);
		PlayerBase playerObj = CommonLogicData.MainPlayer;
		if (playerObj != null)
		{
			ContinuousBeatBonus bonusLV = CommonFunc.CalcuPerfectBonus(nContinuousPCount);
			m_TraBeatBonus = bonusLV;
			m_OldBeatBonus = bonusLV;
			playerObj.gameObject.SendMessage("OnBonusEffect", bonusLV, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			UnityEngine.Debug.LogError("CHeartBeatMatch HandleRoundMarkTra,PlayerBase can not be null.");
		}
	}
	
	/// <summary>
	/// Matches only exact threshold values. For example, 30 gives Lv3 and 31 gives None.
	/// </summary>
	public static ContinuousBeatBonus CalcuTaiguComboStep(int comboCount)
	{
		ContinuousBeatBonus bonusLV = ContinuousBeatBonus.None;
		if (comboCount == 80)
		{
			bonusLV = ContinuousBeatBonus.Lv5;
		}
		else if (comboCount == 50)
		{
			bonusLV = ContinuousBeatBonus.Lv4;
		}
		else if (comboCount == 30)
		{
			bonusLV = ContinuousBeatBonus.Lv3;
		}
		else if (comboCount == 10)
		{
			bonusLV = ContinuousBeatBonus.Lv2;
		}
		else if (comboCount == 5)
		{
			bonusLV = ContinuousBeatBonus.Lv1;
		}
		return bonusLV;
	}

	/// <summary>
	/// 0 to 4 give None, 5 to 9 Lv1, 10 to 29 Lv2, 30 to 49 Lv3, 50 to 79 Lv4, and 80 or more Lv5.
	/// Negative counts give None.
	/// </summary>
	public static ContinuousBeatBonus CalcuTaiguComboBonus(int comboCount)
	{
		ContinuousBeatBonus bonusLV = ContinuousBeatBonus.None;
		if (comboCount >= 80)
		{
			bonusLV = ContinuousBeatBonus.Lv5;
		}
		else if (comboCount >= 50)
		{
			bonusLV = ContinuousBeatBonus.Lv4;
		}
		else if (comboCount >= 30)
		{
			bonusLV = ContinuousBeatBonus.Lv3;
		}
		else if (comboCount >= 10)
		{
			bonusLV = ContinuousBeatBonus.Lv2;
		}
		else if (comboCount >= 5)
		{
			bonusLV = ContinuousBeatBonus.Lv1;
		}
		return bonusLV;
	}
#endregion


    #region  UI交互
    void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }

    #endregion

    public override bool InFreeTime()
    {
        // False during the select window or once the local player has won.
        return !m_bIsSelectTime && !m_bIsShowWinner;
    }
}
