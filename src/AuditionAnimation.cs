/*
 * Drives one player's view of a rhythm round. Each update moves a timeline marker across a bar.
 * Each round lays out a centred row of arrow balls, checks arrow keys against those balls in
 * left-to-right order, and ends the round on the space beat or when the round ends. Balls come
 * from a pool with one queue per type. m_queueUsingBalls holds every ball shown in the round, and
 * m_QueueCurRoundBall holds the ones still to be hit. CalculateMark scores the round into mResult,
 * reports it to m_Match, and sends the rank to this object's own OnBeatResult or
 * OnBeatContinuousP. InitData must run before any round begins, and OnMatchPrepare must run before
 * any scoring.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using UnityEngine;

/// <summary>
/// Only for AuditionGame
/// </summary>
public class AuditionAnimation : MonoBehaviour
{
    #region UnityEditor

    /// <summary>
    /// Camera switched by ShowOperatorCamera. It is hidden when show time begins and shown again
    /// when show time ends, but only if the local player is a dancer.
    /// </summary>
    [SerializeField]
    private Camera m_Opeartor;

    /// <summary>
    /// Supplies the frame delta, the stage round data and IsDancer, and receives each round's mark
    /// through HandleRoundMark.
    /// </summary>
    [SerializeField]
    private AuditionMatch m_Match;

    /// <summary>
    /// Audition Sound
    /// </summary>
    [SerializeField]
    private AuditionSound m_Sound;

    /// <summary>
    /// all balls attached on this gameobject
    /// </summary>
    [SerializeField]
    private GameObject m_BallCaptain;

    /// <summary>
    /// prefecbs ball;
    /// </summary>
    [SerializeField]
    private GameObject[] m_BallPreb;

    /// <summary>
    /// BallLine Position
    /// </summary>
    [SerializeField]
    private Transform m_TimeLine;

    /// <summary>
    /// When the marker passes m_TimeLineEnd, OnUpdate wraps it back relative to this x.
    /// </summary>
    [SerializeField]
    private Transform m_TimeLineBegin;

    [SerializeField]
    private Transform m_TimeLineEnd;

    /// <summary>
    /// BallMark: Right/Bad/Miss and the players AI beat
    /// </summary>
    [SerializeField]
    private Transform m_TimeLineMark;

    /// <summary>
    /// CheckPosition
    /// </summary>
    [SerializeField]
    private Transform m_CheckLine;

    /// <summary>
    /// Its horizontal distance from m_CheckLine is the radius that OnMatchPrepare passes to
    /// mResult.InitResult.
    /// </summary>
    [SerializeField]
    private Transform m_CheckEdgeRight;

    /// <summary>
    /// Indexed by rank value minus one. OnBeatContinuousP reads slot 4 directly, so that path needs
    /// at least five entries.
    /// </summary>
    [SerializeField]
    private Animation[] m_RoundRankAni;

    [SerializeField]
    private Animation m_RoundReadyAni;

    [SerializeField]
    private Animation m_RoundGoAni;

    [SerializeField]
    private CShowTimeFx m_ShowTimeFx;

    [SerializeField]
    private Transform m_BallBg;

    /// <summary>
    /// DrumBeat Controller
    /// </summary>
    [SerializeField]
    private AuditionDrumBeat[] m_BeatBtns;

    /// <summary>
    /// Counter effect shown only when the continuous P count is above one.
    /// </summary>
    [SerializeField]
    private TranditionalContinuousP m_BeatContinuousP;

    /// <summary>
    /// Indexed by the same rank-minus-one value as m_RoundRankAni, in CalculateMark.
    /// </summary>
    [SerializeField]
    private GameObject[] m_EffectBeat;

    #endregion UnityEditor




    /// <summary>
    /// Ball Manager
    /// </summary>
    private Dictionary<AuditionBallType, Queue<AuditionBall>> m_dicBallStorage = new Dictionary<AuditionBallType, Queue<AuditionBall>>();

    /// <summary>
    /// Using balls
    /// </summary>
    private Queue<AuditionBall> m_queueUsingBalls = new Queue<AuditionBall>();

    /// <summary>
    /// queue ball for restart
    /// </summary>
    private Queue<AuditionBall> m_QueueCurRoundBall = new Queue<AuditionBall>();


    /// <summary>
    /// Result
    /// </summary>
    private TranditionalResult mResult = new TranditionalResult();

    /// <summary>
    /// *speed not to complicate
    /// </summary>
    private float mTimeLineSpeed;

    /// <summary>
    /// IsOpen Round
    /// </summary>
    private bool mRoundOpen;

    /// <summary>
    /// is have effective Beat
    /// </summary>
    private bool mBeatValid;

    /// <summary>
    /// current Round BallCount
    /// </summary>
    private int mRoundBallCount;

    /// <summary>
    /// indicate round for not adjust TimeLine when lagging
    /// </summary>
    private int mRoundIndex;

    /// <summary>
    /// The rank animation now showing, kept so the next result or show time can stop and hide it.
    /// </summary>
    private Animation mPlayingRankAni;
    /// <summary>
    /// The beat effect now active, kept so the next one or show time can turn it off.
    /// </summary>
    private GameObject mPlayingEffect;

    /// <summary>
    /// Write-only. OnAdjustSpeed can also replace the speed from timeline data.
    /// </summary>
    public float TimeLineSpeed
    {
        set { mTimeLineSpeed = value; }
    }

    private void Start()
    {
        InitData();
    }

    private void InitData()
    {
        // Creates one empty pool queue for each type from Up up to but not including Max.
        // GetAuditionBall indexes this dictionary without checking for the key, so a round that
        // begins before Start has run would throw.
        for (AuditionBallType ballType = AuditionBallType.Up; ballType < AuditionBallType.Max; ballType++)
        {
            m_dicBallStorage.Add(ballType, new Queue<AuditionBall>());
        }
    }

    /// <summary>
    /// Moves the marker by delta times speed. Past the end it wraps. For example, with begin 0 and
    /// end 100, x 98 moving 5 gives 103, then 103 - 100 + 0 = 3. On wrap, the match is also asked
    /// to resync its time from the audio source on the next frame.
    /// </summary>
    public void OnUpdate()
    {
        float realMoveDis = m_Match.DeltaTime*mTimeLineSpeed;
        Vector3 timeLinePos = m_TimeLine.position;
        timeLinePos.x = m_TimeLine.position.x + realMoveDis;
        if (timeLinePos.x > m_TimeLineEnd.position.x)
        {
            timeLinePos.x -= m_TimeLineEnd.position.x;
            timeLinePos.x += m_TimeLineBegin.position.x;
            m_Match.AdjustTimeFromAudioSourceTimeNextFrame();
        }
        m_TimeLine.position = timeLinePos;
    }

    /// <summary>
    /// Clear last match result
    /// re-compute Action Time
    /// </summary>
    private void OnMatchPrepare( bool isDancer)
    {
        // For example, a check line at x 10 and an edge at x 40 give a radius of 30, the
        // half-width used when scoring.
        float radius = Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckLine.position.x);
        mResult.InitResult(radius);
        m_BallBg.gameObject.SetActive(false);
    }

    private void OnMatchBegin()
    {
        // Sends the message to each of the four seats. Empty seats are skipped, and
        // DontRequireReceiver keeps a seat with no handler from raising an error.
        for (int i = 0; i < 4; i++)
        {
            var player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
                player.gameObject.SendMessage("OnMatchBegin", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// close Round
    /// </summary>
    /// <param name="tle"></param>
    private void OnRoundEnd(TimeLineElement tle)
    {
        // The space beat may already have closed the round through OnDrumBeat. The guard keeps the
        // round from being recycled and scored twice.
        if (mRoundOpen)
        {
            CloseRound();
        }
    }

    private void OnAdjustSpeed(TimeLineElement tle)
    {
        mTimeLineSpeed = (float)tle.GetParamByIndex(0);
    }

    private void OnStartCountDown(TimeLineElement tle)
    {
        // The first parameter picks the stage. TimeLine shows the ready animation, and Go swaps it
        // for the go animation. Other values do nothing.
        MatchCountDown countdown = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (countdown == MatchCountDown.TimeLine)
        {
            m_RoundReadyAni.gameObject.SetActive(true);
            m_RoundReadyAni.Play();
        }
        else if (countdown == MatchCountDown.Go)
        {
            m_RoundReadyAni.gameObject.SetActive(false);
            m_RoundGoAni.gameObject.SetActive(true);
            m_RoundGoAni.Play();
        }
    }

    private void OnPrepareDance(TimeLineElement tle)
    {
        // Forwards the same message to each occupied seat of the four.
        for (int i = 0; i < 4; i++)
        {
            var player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
                player.gameObject.SendMessage("OnPrepareDance", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnStartDance(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            var player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
                player.gameObject.SendMessage("OnStartDance", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnPlayAnimation(TimeLineElement tle)
    {
        // Forwards the timeline element itself, so each player reads its own animation parameters.
        for (int i = 0; i < 4; i++)
        {
            var player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
                player.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnBlendAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            var player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
                player.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnRemoveAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            var player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
                player.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
        }
    }

    #region ShowTimeTimeLine

    /// <summary>
    /// Clears the players' rank actions and hides all per-beat feedback: rank animation, button
    /// effects, beat effect and P counter. It also hides the operator camera and tells the current
    /// scene that show time has begun.
    /// </summary>
    private void OnShowTimeBegin(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            var player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
                player.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
        }
        if (mPlayingRankAni != null)
        {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }
        if (m_ShowTimeFx != null)
        {
            m_ShowTimeFx.Play();
        }
        ShowOperatorCamera(false);

        for (int i = 0; i < m_BeatBtns.Length; i++)
        {
            if (m_BeatBtns[i] != null)
            {
                m_BeatBtns[i].OnShowTimeHide();
            }
        }
        if (mPlayingEffect != null)
        {
            mPlayingEffect.SetActive(false);
        }

        if (mPlayingRankAni != null)
        {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }
        m_BeatContinuousP.StopEffect();
        m_BeatContinuousP.gameObject.SetActive(false);


        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
        }
    }

    /// <summary>
    /// Only dancers get the operator camera back. For other players it stays hidden after show
    /// time.
    /// </summary>
    private void OnShowTimeEnd(TimeLineElement tle)
    {
        if (m_Match.IsDancer)
        {
            ShowOperatorCamera(true);
        }
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.SendMessage("OnEndShowTime");
        }
    }

    #endregion ShowTimeTimeLine

    #region Round

    /// <summary>
    /// The first timeline parameter is the round index. A missing round info, or one marked
    /// all-empty, leaves mRoundOpen false, so key presses are ignored until the next round. The
    /// marker is shown in every case.
    /// </summary>
    private void OnRoundBegin(TimeLineElement tle)
    {
        int index = (int)tle.GetParamByIndex(0);
        AuditionRoundInfo roundData = m_Match.StageDatail.GetRoundInfoByIndex(index);
        if (roundData != null)
        {
            mRoundIndex = index;
            if (roundData.m_bAllEmpty)
            {
                m_BallBg.gameObject.SetActive(false);
            }
            else
            {
                int CurRoundBallCount = roundData.BallList.Count;
                m_BallBg.gameObject.SetActive(true);
                Vector3 pos = Vector3.zero;
                // Centres the row on the container by integer division. Five balls with D = 47
                // start at -2*47 = -94, giving -94, -47, 0, 47, 94. Four balls start at -94 + 23.5
                // = -70.5, giving -70.5, -23.5, 23.5, 70.5.
                pos.x = (CurRoundBallCount / 2) * -1 * CAuditionMode.BallDiameter;
                //even 0.5D And  odd 0
                if (CurRoundBallCount % 2 == 0)
                {
                    pos.x += CAuditionMode.BallDiameter / 2;
                }
                for (int i = 0; i < CurRoundBallCount; i++)
                {
                    AuditionBallInfo ballData = roundData.BallList[i];
                    if (ballData != null)
                    {
                        // GetAuditionBall also enqueues the ball into both round queues. The
                        // leftmost ball is therefore the first key expected. A ball that cannot be
                        // made does not advance pos, so later balls shift left.
                        AuditionBall drum = GetAuditionBall(ballData.m_BallType);
                        if (drum != null)
                        {
                            drum.transform.localPosition = pos;
                            pos.x += CAuditionMode.BallDiameter;
                        }
                        else
                        {
                            Debug.Log("ball not exit :" + ballData.m_BallType);
                        }
                    }
                }
                if (CurRoundBallCount > 0)
                {
                    mRoundOpen = true;
                    mBeatValid = false;
                    // Hides the mark left by the previous round's scored beat.
                    m_TimeLineMark.gameObject.SetActive(false);
                }
                // Counts every entry in the list, including entries that produced no ball. This
                // count is what mResult receives.
                mRoundBallCount = CurRoundBallCount;
            }
        }
        m_TimeLine.gameObject.SetActive(true);
    }

    /// <summary>
    /// on blend action close Operator Camera
    /// </summary>
    /// <param name="show"></param>
    private void ShowOperatorCamera(bool show)
    {
        m_Opeartor.gameObject.SetActive(show);
    }

    /// <summary>
    /// Puts every ball shown this round back in its pool, then scores the round. CalculateMark must
    /// run before mRoundOpen is cleared, because it returns early on a closed round. It also reads
    /// m_QueueCurRoundBall, which is emptied only afterwards.
    /// </summary>
    private void CloseRound()
    {
        // recycle all ball
        foreach (AuditionBall item in m_queueUsingBalls)
        {
            item.gameObject.SetActive(false);
            RecycleDrumBall(item);
        }
        CalculateMark();
        mRoundOpen = false;
        mBeatValid = false;
        m_BallBg.gameObject.SetActive(false);
        m_queueUsingBalls.Clear();
        m_QueueCurRoundBall.Clear();
    }

    /// <summary>
    /// Get a AuditionBall
    /// </summary>
    /// <param name="ballType"></param>
    /// <returns></returns>
    private AuditionBall GetAuditionBall(AuditionBallType ballType)
    {
        // Types outside the valid range give null, which OnRoundBegin logs and skips.
        if (!CAuditionBallType.IsValid(ballType))
        {
            return null;
        }
        AuditionBall auditionBall = null;
        //take the old one
        if (m_dicBallStorage[ballType].Count > 0)
        {
            auditionBall = m_dicBallStorage[ballType].Dequeue();
        }
        else
        {
            //now we need a new one
            auditionBall = CreateAuditionBall(ballType);
        }
        // Each ball handed out is tracked for recycling and for hit order. ResetView clears any
        // pressed look a pooled ball kept from an earlier round.
        if (null != auditionBall)
        {
            m_queueUsingBalls.Enqueue(auditionBall);
            // current round ball
            m_QueueCurRoundBall.Enqueue(auditionBall);
            auditionBall.gameObject.SetActive(true);
            auditionBall.ResetView();
        }

        return auditionBall;
    }

    /// <summary>
    /// Picks a prefab slot and a mask type for the new ball. For a plain type with underlying value
    /// n the slot is n - 1, so m_BallPreb must hold a prefab at that slot.
    /// </summary>
    private AuditionBall CreateAuditionBall(AuditionBallType ballType)
    {
        if (!CAuditionBallType.IsValid(ballType))
        {
            return null;
        }
        int index = 0;
        AuditionBallType maskBallType = AuditionBallType.None;
        bool isSuper = false;
        switch (ballType)
        {
            // Super balls take the opposite arrow's prefab, shown reversed, and their own plain type
            // as the mask, so key matching ignores the super flag.
            case AuditionBallType.SuperUp:
                index = 1;
                maskBallType = AuditionBallType.Up;
                isSuper = true;
                break;
            case AuditionBallType.SuperDown:
                index = 0;
                maskBallType = AuditionBallType.Down;
                isSuper = true;
                break;
            case AuditionBallType.SuperLeft:
                index = 3;
                maskBallType = AuditionBallType.Left;
                isSuper = true;
                break;
            case AuditionBallType.SuperRight:
                index = 2;
                maskBallType = AuditionBallType.Right;
                isSuper = true;
                break;
            default:
                index = (byte)ballType - 1;
                isSuper = false;
                maskBallType = ballType;
                break;
        }
        GameObject perfab = m_BallPreb[index];

        GameObject obj = Instantiate(perfab, perfab.transform.position, perfab.transform.rotation) as GameObject;
        if (null == obj)
            return null;
        // Parenting to m_BallCaptain makes the localPosition set in OnRoundBegin relative to that
        // container. The scale is then reset to one.
        obj.transform.parent = m_BallCaptain.transform;
        obj.transform.localScale = Vector3.one;
        obj.name = ballType.ToString();
        AuditionBall auditionBall = obj.GetComponent<AuditionBall>();
        auditionBall.InitAuditionBall(isSuper, ballType, maskBallType);
        return auditionBall;
    }

    /// <summary>
    /// recycle ball
    /// </summary>
    /// <param name="drumBall"></param>
    private void RecycleDrumBall(AuditionBall drumBall)
    {
        // Clears the key flag and returns the ball to the pool queue of its own BallType. A type
        // with no pool queue is destroyed instead.
        drumBall.IsKeyBall = false;
        drumBall.gameObject.SetActive(false);
        AuditionBallType ballType = drumBall.BallType;

        if (m_dicBallStorage.ContainsKey(ballType))
        {
            m_dicBallStorage[ballType].Enqueue(drumBall);
        }
        else
        {
            // this cant be happed but we should add a beauty
            if (drumBall != null)
            {
                Destroy(drumBall.gameObject);
            }
        }
    }
    #region Beat

    /// <summary>
    ///OnDrumBeat
    /// </summary>
    /// <param name="beatType"></param>
    public void OnDrumDown(AuditionBeatType beatType)
    {
        // Entry point for AuditionDrumBeat presses.
        Handle(beatType);
    }

    /// <summary>
    /// Returns the button whose array index equals the beat type's byte value, or null when that
    /// value is beyond the array.
    /// </summary>
    private AuditionDrumBeat GetBeatBtn(AuditionBeatType beatType)
    {
        for (int i = 0; i < m_BeatBtns.Length; i++)
        {
            if ((byte)beatType == i)
            {
                return m_BeatBtns[i];
            }
        }
        return null;
    }

    private void Handle(AuditionBeatType beatType)
    {
        AuditionDrumBeat beatbtn = GetBeatBtn(beatType);
        // All input, including space, is ignored while no round with balls is open.
        if (!mRoundOpen)
        {
            return;
        }
        if (beatType == AuditionBeatType.Space)
        {
            OnDrumBeat();
        }
        else if (m_QueueCurRoundBall.Count > 0)
        {
            AuditionBallType maskType = m_QueueCurRoundBall.Peek().MaskBallType;
            // A beat type with value n matches a ball whose mask type has value n + 1. Super balls
            // carry their plain type as mask, so one arrow key hits both.
            AuditionBallType playerHit = (AuditionBallType)(byte)(beatType + 1);
            if (playerHit == maskType)
            {
                // A correct key consumes the head ball. Pressing a key after every ball is hit
                // does nothing, because the queue is empty.
                AuditionBall auditionBall = m_QueueCurRoundBall.Dequeue();
                auditionBall.OnPressState(true);
                if (beatbtn != null)
                {
                    beatbtn.ShowEffect();
                }
                m_Sound.OnBeatDown(true);
            }
            else
            {
                //miss	
                RestartHandle();
                m_Sound.OnBeatDown(false);
            }
        }
    }

    /// <summary>
    /// Miss a ball so recover ball state
    /// </summary>
    private void RestartHandle()
    {
        // Rebuilds the pending queue from all shown balls in their original order and un-presses
        // them. One wrong key means the whole row must be entered again from the first ball.
        m_QueueCurRoundBall.Clear();
        foreach (AuditionBall item in m_queueUsingBalls)
        {
            item.OnPressState(false);
            m_QueueCurRoundBall.Enqueue(item);
        }
    }

    #endregion Beat

    /// <summary>
    /// draw beat from both player and curve
    /// </summary>
    private void OnDrumBeat()
    {
        // Hides the marker, so the marker stays where the beat landed until the next round shows
        // it again. mBeatValid must be set before CloseRound, because CalculateMark reads it.
        m_TimeLine.gameObject.SetActive(false);
        if (mRoundOpen)
        {
            mBeatValid = true;
            CloseRound();
        }
    }

    #endregion Round
    /// <summary>
    /// Calculate Accuracy 
    /// </summary>
    private void CalculateMark()
    {
        // A round scores only when every ball was hit and the space beat closed it. A round ended
        // by OnRoundEnd has mBeatValid false and counts as a miss.
        if (!mRoundOpen)
            return;
        bool position = false;
        if (m_QueueCurRoundBall.Count == 0)
        {
            position = true;
        }
        if (position == true && mBeatValid == true)
        {
            // Signed offset of the marker from the check line at the beat. A marker at x 105 with
            // the check at x 100 gives +5, and an early beat is negative. The mark is then placed
            // where the beat landed.
            float distance = m_TimeLine.position.x - m_CheckLine.position.x;
            mResult.AddRoundCheck(distance, mRoundBallCount);
            Vector3 pos = m_TimeLineMark.position;
            pos.x = m_TimeLine.position.x;
            m_TimeLineMark.position = pos;
            m_TimeLineMark.gameObject.SetActive(true);
        }
        else
        {
            //Miss.
            mResult.AddRoundMiss(mRoundBallCount);
        }
        m_Match.HandleRoundMark(mRoundIndex, mResult.LatestRoundMark, mResult.LatestRoundRank, mResult.ContinuousPCount.Value);
        if (mResult.ContinuousPCount.Value > 0)
        {
            // SendMessage goes to this GameObject's own components, which reach this class's
            // OnBeatContinuousP or OnBeatResult. A continuous P run takes precedence over the
            // plain rank.
            SendMessage("OnBeatContinuousP", mResult.ContinuousPCount.Value, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessage("OnBeatResult", (BeatResultRank)(byte)mResult.LatestRoundRank.Value, SendMessageOptions.DontRequireReceiver);
        }
        //add effect
        AuditionDrumBeat beatbtn = GetBeatBtn(AuditionBeatType.Space);
        if (beatbtn != null)
        {
            BeatResultRank rank = (BeatResultRank)(byte)mResult.LatestRoundRank.Value;
            // Ranks above Miss flash the space button and swap in the beat effect at rank minus
            // one.
            if (rank > BeatResultRank.Miss)
            {
                beatbtn.ShowEffect();
                int rankIndex = (byte)rank - 1;
                if (rankIndex < m_RoundRankAni.Length)
                {
                    if (mPlayingEffect != null)
                    {
                        mPlayingEffect.SetActive(false);
                    }
                    mPlayingEffect = m_EffectBeat[rankIndex];
                    if (mPlayingEffect != null)
                    {
                        mPlayingEffect.SetActive(true);
                    }
                }
            }
        }
    }

    private void OnBeatResult(BeatResultRank rank)
    {
        m_BeatContinuousP.StopEffect();
        m_BeatContinuousP.gameObject.SetActive(false);
        //Project Nomal(terrible , Bad,Good,Cool,P),UI(Nomal(Miss,Bad,Good,Cool,P) P(P))
        int rankIndex = (byte)rank - 1;
        if (rankIndex < m_RoundRankAni.Length)
        {
            if (mPlayingRankAni != null)
            {
                mPlayingRankAni.Stop();
                mPlayingRankAni.gameObject.SetActive(false);
            }
            mPlayingRankAni = m_RoundRankAni[rankIndex];
            mPlayingRankAni.gameObject.SetActive(true);
            mPlayingRankAni.Play();
        }
    }

    private void OnBeatContinuousP(int continuousPCount)
    {
        if (mPlayingRankAni != null)
        {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }
        // Called from CalculateMark only when the count is positive. Deactivating and reactivating
        // the counter restarts its enable-time behavior before the new count is shown. A count of
        // exactly one plays the fixed rank slot 4 instead.
        if (continuousPCount > 1)
        {      
            m_BeatContinuousP.gameObject.SetActive(false);
            m_BeatContinuousP.gameObject.SetActive(true);
            m_BeatContinuousP.ChangeCount(continuousPCount);
            m_BeatContinuousP.PlayEffect();
        }
        else
        {
            m_BeatContinuousP.StopEffect();
            m_BeatContinuousP.gameObject.SetActive(false);
            int rankIndex = 4;
            mPlayingRankAni = m_RoundRankAni[rankIndex];
            mPlayingRankAni.gameObject.SetActive(true);
            mPlayingRankAni.Play();
        }
    }
}
