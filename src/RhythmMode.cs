/*
 * Judges touch input against rhythm balls. A CRhythmOperator is bound to one RhythmBall.
 * DoOperator routes press, release and drag touches to handlers that track fingers in
 * m_dicBeatInfo and assign them to CRhythmBallInfo slots, one slot per finger the ball needs. When
 * a gesture completes or breaks a rule, SendCallBack_OperatorOver builds a CRhythmOverInfo with a
 * rank, a score (the rank's table score plus a fashion addition) and a bonus, and hands it to the
 * callback. Subclasses change the behaviour through the virtual init hooks, the after-down,
 * after-up and after-drag hooks, and CalcResultRank. Timing windows are judged by
 * CRhythmRange.Instance, widened by m_nDeltaFuzzy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.FashionValue;


/// <summary>
/// State of one finger slot a ball requires.
/// </summary>
public class CRhythmBallInfo
{
    /// <summary>
    /// A value of -1 means no finger is assigned; IsBallBeatValid treats any negative ID as not
    /// pressed.
    /// </summary>
    public int m_nFingerID = -1;
    public bool m_bValidUp = false;
    public bool m_bValidDrag = false;
    public float m_fCheckOffset = 0.0f;
}

/// <summary>
/// Snapshot of one touch event: finger, position, phase and the timing offset that the range checks
/// judge.
/// </summary>
public class CRhythmBeatInfo
{
    public int m_nFingerID = -1;
    public TouchPhase m_Phase;
    public Vector2 m_posBeat = new Vector2();
    public float m_fTime;
    public float m_fBeatOffset;

    public CRhythmBeatInfo(Touch toughInput, float fTime, float fOffset)
    {
        m_nFingerID = toughInput.fingerId;
        m_posBeat = toughInput.position;
        m_Phase = toughInput.phase;
        m_fTime = fTime;
        m_fBeatOffset = fOffset;
    }

    /// <summary>
    /// Only the Ended phase counts as released; Canceled does not.
    /// </summary>
    public bool IsRealesed()
    {
        return TouchPhase.Ended == m_Phase;
    }

    /// <summary>
    /// Only the Moved phase counts; a Stationary finger is not dragged.
    /// </summary>
    public bool IsDragged()
    {
        return TouchPhase.Moved == m_Phase;
    }
}

public class CRhythmOverInfo
{
    public BeatResultRank m_ResultRank = BeatResultRank.Miss;
    public bool m_bKillBall = false;
    public bool m_bBeatValid = false;
    public bool m_bKeyOperator = false;
    public int m_nScore = 0;
    public int m_nBonus = 0;
}
#region 方球操作类

/// <summary>
/// 操作类的基类
/// </summary>
public abstract class CRhythmOperator
{
    protected RhythmBall m_RhythmBall;
    /// <summary>
    /// Finger slots whose number is set by _InitBallInfo. m_dicBeatInfo maps a finger ID to that
    /// finger's latest touch, and OnBeatDown caps its size at the number of slots.
    /// </summary>
    protected ArrayList m_arrBallInfo = new ArrayList();
    protected Dictionary<int, CRhythmBeatInfo> m_dicBeatInfo = new Dictionary<int, CRhythmBeatInfo>();// 记录当前手指位置

    /// <summary>
    /// Added to the release offset, so a release is judged against the ball's far end.
    /// </summary>
    protected float m_fBallWidth = 0.0f;
    /// <summary>
    /// Cleared when a drag happens on an operator that does not need one; a later release then
    /// fails unless the ball is a LongPress or DoubleLongPress.
    /// </summary>
    protected bool m_bOperatorValid = true;// 是否有效
    protected bool m_bMustDrag = false;
    protected bool m_bMustCheckDirectionDown = false;
    protected bool m_bSendResultAtBeatDown = false;// 在打击的时候结束球操作
    protected bool m_bKillWhenBeatDown = true;// 当下落时马上击球
    protected ArrayList m_arrListScore = new ArrayList();
    /// <summary>
    /// Copied into every result, including perfect ones.
    /// </summary>
    protected int m_nBonus = 10;
    /// <summary>
    /// Passed to every range check; CheckBallMiss adds it directly to the offset.
    /// </summary>
    protected int m_nDeltaFuzzy = 0;//提高容错率

    protected Vector2 m_FingerBeginPos = Vector2.zero;
    protected List<Vector2> m_DrawListPos = new List<Vector2>();
    /// <summary>
    /// Incremented on each press and reset to 0 whenever a result is sent through the callback.
    /// </summary>
    protected int m_BeatCount = 0;

    protected BeatResultRank m_BeatResultRank = BeatResultRank.Miss;
    protected bool m_bCalcResultAtBeatDown = false;
    /// <summary>
    /// When true, DoOperator counts presses but ignores all finger tracking.
    /// </summary>
    protected bool m_bIngoreFingerCheck = false;

    /// <summary>
    /// Loaded in InitData and used to add the fashion-value bonus to each sent result.
    /// </summary>
    private List<uint> mAdditionList;

    public delegate void CallBackOperatorOver(CRhythmOverInfo handleBeat);
    /// <summary>
    /// If no callback is set, SendCallBack_OperatorOver does nothing, and the beat count is not
    /// reset either.
    /// </summary>
    public CallBackOperatorOver callBackOperatorOver;

    /// <summary>
    /// 初始化基类
    /// </summary>
    /// <param name="ball">绑定方球</param>
    public CRhythmOperator(RhythmBall ball)
    {
        // InitData calls virtual hooks here, so in C# a subclass's overrides run before that
        // subclass's own constructor body has run.
        m_RhythmBall = ball;
        InitData();
    }

    /// <summary>
    /// 初始化球信息
    /// </summary>
    public void InitData()
    {
        m_arrBallInfo.Clear();
        m_dicBeatInfo.Clear();
        m_fBallWidth = 0.0f;
        m_bOperatorValid = true;
        m_bMustDrag = false;
        m_bMustCheckDirectionDown = false;
        m_bSendResultAtBeatDown = false;
        m_bKillWhenBeatDown = true;
        m_nBonus = 10;
        m_nDeltaFuzzy = 0;
        m_BeatCount = 0;

        m_FingerBeginPos = Vector2.zero;
        m_DrawListPos.Clear();
        m_BeatResultRank = BeatResultRank.Miss;
        m_bCalcResultAtBeatDown = false;
        m_bIngoreFingerCheck = false;

        _InitCustom();
        _InitBallInfo();
        _InitScore();

        mAdditionList = FashionValueData.GetAdditionData();
    }

    #region 方球初始化

    /// <summary>
    /// Appends slots without clearing them, which is why InitData clears the list first.
    /// </summary>
    protected void _CreateBallInfoByCount(int nCount)
    {
        for (int i = 0; i < nCount; ++i)
        {
            m_arrBallInfo.Add(new CRhythmBallInfo());
        }
    }

    #endregion

    #region 方球属性设置
    public void SetBallWidth(float fBallWidth)
    {
        m_fBallWidth = fBallWidth;
    }
    #endregion

    #region 方球操作控制

    /// <summary>
    /// Press, release and drag are each ignored when finger checks are off. A press from a finger
    /// that is already tracked is dropped, so a held finger cannot score twice; releases and drags
    /// are only handled for tracked fingers. The ball passed in is used for type checks rather than
    /// m_RhythmBall.
    /// </summary>
    public void DoOperator(RhythmOperatorType opType, Touch touchInput, float fTime, float fOffset, RhythmBall ball)
    {
        CRhythmBeatInfo rhythmBeatInfo = new CRhythmBeatInfo(touchInput, fTime, fOffset);
        if (opType == RhythmOperatorType.Beat)
        {
            m_BeatCount++;// 记录击打数目，如果没有生成结果，就返还
            if (m_bIngoreFingerCheck)
            {
                return;
            }
            // 如果是已经存在的Finger继续按下，丢弃
            if (m_dicBeatInfo.ContainsKey(rhythmBeatInfo.m_nFingerID))
            {
            }
            else
            {
                OnBeatDown(rhythmBeatInfo, ball);
            }
        }
        else if (opType == RhythmOperatorType.Release)
        {
            if (m_bIngoreFingerCheck)
            {
                return;
            }
            if (m_dicBeatInfo.ContainsKey(rhythmBeatInfo.m_nFingerID))
            {
                OnBeatUp(rhythmBeatInfo, ball);
            }
        }
        else if (opType == RhythmOperatorType.Drag)
        {
            if (m_bIngoreFingerCheck)
            {
                return;
            }
            if (m_dicBeatInfo.ContainsKey(rhythmBeatInfo.m_nFingerID))
            {
                OnDrag(rhythmBeatInfo, ball);
            }
        }
    }
    #endregion

    #region 方球按下检测
    /// <summary>
    /// 检测方球是否已经被击打(是否存在击打的手指)
    /// </summary>
    /// <param name="nFingerID"></param>
    /// <returns></returns>
    bool IsBallBeatValid(int nFingerID)
    {
        if (nFingerID < 0)
        {
            return false;
        }
        return m_dicBeatInfo.ContainsKey(nFingerID);
    }

    /// <summary>
    /// The range check does not depend on the slot, so an in-range press claims the first
    /// unassigned slot, and an out-of-range press claims none. Such a finger still stays in
    /// m_dicBeatInfo.
    /// </summary>
    void _MarkBall_BeatDownValid(CRhythmBeatInfo beatInfo)
    {
        bool bMarkOK = false;
        foreach (CRhythmBallInfo ballInfo in m_arrBallInfo)
        {
            if (!IsBallBeatValid(ballInfo.m_nFingerID))// 方球没有被击打过
            {
                if (CRhythmRange.Instance.IsBallInRange_FuzzyCheck(beatInfo.m_fBeatOffset, m_nDeltaFuzzy))
                {
                    ballInfo.m_nFingerID = beatInfo.m_nFingerID;
                    bMarkOK = true;
                    m_FingerBeginPos = beatInfo.m_posBeat;
                }
            }
            if (bMarkOK)// 已经被记录了手指，退出
            {
                break;
            }
        }
    }

    /// <summary>
    /// 方球按下，不做数据校正
    /// </summary>
    /// <param name="beatInfo">记录Finger的位置</param>
    /// <param name="ball">绑定的方球</param>
    /// <returns>false：表示处理失败</returns>
    private bool OnBeatDown(CRhythmBeatInfo beatInfo, RhythmBall ball)
    {
        if (m_dicBeatInfo.Count >= m_arrBallInfo.Count)
        {
            return false;
        }

        m_dicBeatInfo.Add(beatInfo.m_nFingerID, beatInfo);
        _MarkBall_BeatDownValid(beatInfo);

        if (!_OnAfterBeatDown(beatInfo))
        {
            return false;
        }

        return true;
    }
    #endregion

    #region 方球抬起检测
    void _MarkBall_BeatUpValid(CRhythmBeatInfo beatInfo, RhythmBall ball)
    {
        // For a DoubleLongPress, one in-range release marks every slot as validly released; other
        // types only mark the slot held by this finger, and only on its first release. SlideByArc
        // skips the range check entirely.
        beatInfo.m_fBeatOffset += m_fBallWidth;
        foreach (CRhythmBallInfo ballInfo in m_arrBallInfo)
        {
            if (ball.BallType == RhythmBallType.DoubleLongPress)
            {
                if (CRhythmRange.Instance.IsBallInRange_FuzzyCheck(beatInfo.m_fBeatOffset, m_nDeltaFuzzy))
                {
                    ballInfo.m_bValidUp = true;
                }
                m_dicBeatInfo[beatInfo.m_nFingerID] = beatInfo;
            }
            else if (ballInfo.m_nFingerID == beatInfo.m_nFingerID)// 球已经弹下(为了处理滑弧)
            {
                if (!ballInfo.m_bValidUp)// 球没有抬起过
                {
                    if (ball.BallType != RhythmBallType.SlideByArc)// 除滑弧外，其他都做判断，在范围内才有效
                    {
                        if (CRhythmRange.Instance.IsBallInRange_FuzzyCheck(beatInfo.m_fBeatOffset, m_nDeltaFuzzy))// 验证抬起手指的位置是否合理
                        {
                            ballInfo.m_bValidUp = true;
                        }
                    }
                    else// 滑弧不需要判断范围
                    {
                        ballInfo.m_bValidUp = true;
                    }
                }
                m_dicBeatInfo[beatInfo.m_nFingerID] = beatInfo;
                break;
            }
        }
    }
    /// <summary>
    /// 方球抬起
    /// </summary>
    /// <param name="beatInfo"></param>
    /// <param name="ball"></param>
    /// <returns></returns>
    private bool OnBeatUp(CRhythmBeatInfo beatInfo, RhythmBall ball)
    {
        if (GetCount_ValidBall() == 0)
        {
            return false;
        }

        if (!m_bOperatorValid && ball.BallType != RhythmBallType.LongPress && ball.BallType != RhythmBallType.DoubleLongPress)// 操作非法
        {
            SendCallBack_OperatorOver(true, false, 0);
            return true;
        }

        if (m_bMustDrag && !IsAllBallDragged())// 必须移动却没有移动
        {
            SendCallBack_OperatorOver(true, false, 0);
            return true;
        }

        if (!IsAllBallValid())// 当前手指数量与要求不符（太多）
        {
            SendCallBack_OperatorOver(true, false, 0);
            return true;
        }

        _MarkBall_BeatUpValid(beatInfo, ball);

        if (!_OnAfterBeatUp(beatInfo, ball))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 不断检测，是否有球已经miss
    /// </summary>
    public virtual bool CheckBallMiss(float fOffset)
    {
        if (CRhythmRange.Instance.CheckBallInRange(fOffset + m_nDeltaFuzzy) == RhythmBallRange.Left)
        {
            SendCallBack_OperatorOver(true, false, 0);
        }
        return true;
    }
    #endregion

    #region 方球移动检测
    void _MarkBall_BeatDragValid(CRhythmBeatInfo beatInfo, RhythmBall ball)
    {
        foreach (CRhythmBallInfo ballInfo in m_arrBallInfo)
        {
            if (ballInfo.m_nFingerID == beatInfo.m_nFingerID)
            {
                ballInfo.m_bValidDrag = true;
                m_dicBeatInfo[beatInfo.m_nFingerID] = beatInfo;
                break;
            }
        }
    }
    /// <summary>
    /// 方球移动
    /// </summary>
    /// <param name="beatInfo"></param>
    /// <param name="ball"></param>
    /// <returns></returns>
    private bool OnDrag(CRhythmBeatInfo beatInfo, RhythmBall ball)
    {
        if (GetCount_ValidBall() == 0)
        {
            return false;
        }

        if (!m_bMustDrag)
        {
            m_bOperatorValid = false;
            return false;
        }

        _MarkBall_BeatDragValid(beatInfo, ball);
        m_DrawListPos.Add(beatInfo.m_posBeat);

        if (!_OnAfterDrag(beatInfo))
        {
            return false;
        }

        return true;
    }
    #endregion

    #region 方法功能函数

    /// <summary>
    /// Copies the first five scores. With fewer than five, it logs an error and keeps only the ones
    /// already copied; any extra scores are ignored.
    /// </summary>
    protected void _InitArrayListScore(int[] arrScore)
    {
        m_arrListScore.Clear();
        for (int i = 1; i < 6; ++i)
        {
            if (i <= arrScore.Length)
            {
                m_arrListScore.Add(arrScore[i - 1]);
            }
            else
            {
                Debug.LogError("CRhythmOperator._InitArrayListScore() error: The score index is Out of range.");
                return;
            }
        }
    }


    /// <summary>
    /// Looks up the score by the rank's numeric value minus 1, so with the default table a value of
    /// 1 gives 0 and a value of 5 gives 500. Out-of-range values give 0.
    /// </summary>
    int _GetScoreByRank(BeatResultRank resultRank)
    {
        int nScore = 0;
        int nIndex = (int)resultRank - 1;
        if (nIndex >= 0 && nIndex < m_arrListScore.Count)
        {
            nScore = (int)m_arrListScore[nIndex];
        }
        return nScore;
    }

    /// <summary>
    /// Counts the slots whose assigned finger is still tracked.
    /// </summary>
    int GetCount_ValidBall()
    {
        int nCount = 0;
        foreach (CRhythmBallInfo ballInfo in m_arrBallInfo)
        {
            if (IsBallBeatValid(ballInfo.m_nFingerID))
            {
                ++nCount;
            }
        }
        return nCount;
    }

    protected bool IsAllBallValid()
    {
        return GetCount_ValidBall() == m_arrBallInfo.Count;
    }

    /// <summary>
    /// Returns true when every tracked finger's last phase was Ended, and also when no finger is
    /// tracked.
    /// </summary>
    protected bool IsAllBallReleased()
    {
        foreach (var value in m_dicBeatInfo)
        {
            if (!value.Value.IsRealesed())
            {
                return false;
            }
        }
        return true;
    }
    protected bool IsAllBallDragged()
    {
        foreach (var value in m_dicBeatInfo)
        {
            if (!value.Value.IsDragged() && !value.Value.IsRealesed())
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// The angle must lie within DownDirection_OffsetRadian of 180 on either side; for example, a
    /// tolerance of 30 would accept 150 to 210.
    /// </summary>
    protected bool CheckDirection_AtDown(float fAngle)
    {
        return (fAngle >= (180.0f - CRhythmMode.DownDirection_OffsetRadian)) &&
            (fAngle <= (180.0f + CRhythmMode.DownDirection_OffsetRadian));
    }
    #endregion

    #region 逻辑接口（归类相同的逻辑）

    /// <summary>
    /// 初始化分数
    /// </summary>
    protected virtual void _InitScore()
    {
        // The default is a single-slot ball with this five-entry score table.
        int[] arrScore = { 0, 250, 300, 400, 500 };
        _InitArrayListScore(arrScore);
    }

    protected virtual void _InitBallInfo()
    {
        _CreateBallInfoByCount(1);
    }

    protected virtual void _InitCustom()
    {
    }

    /// <summary>
    /// Only when results are sent on press: once every slot is filled, the press offset is judged,
    /// and the ball is removed if m_bKillWhenBeatDown is set.
    /// </summary>
    protected virtual bool _OnAfterBeatDown(CRhythmBeatInfo beatInfo)
    {
        if (m_bSendResultAtBeatDown)
        {
            if (IsAllBallValid())
            {
                SendCallBack_OperatorOver(m_bKillWhenBeatDown, true, beatInfo.m_fBeatOffset);
            }
        }

        return true;
    }
    /// <summary>
    /// 每个类型特有的后续操作，如果没有重载，默认判断是否都抬起，并退出
    /// </summary>
    protected virtual bool _OnAfterBeatUp(CRhythmBeatInfo beatInfo, RhythmBall ball)
    {
        if (IsAllBallReleased())
        {
            int nNumValidUp = 0;// 抬起的有效手指
            bool bFial = false;// 是否判断失败
            foreach (CRhythmBallInfo ballInfo in m_arrBallInfo)
            {
                if (IsBallBeatValid(ballInfo.m_nFingerID))
                {
                    if (ballInfo.m_bValidUp)// 玩家打击的手指都有效
                    {
                        ++nNumValidUp;
                    }
                    else
                    {
                        bFial = true;
                    }
                }
                else if (ballInfo.m_bValidUp)
                {
                    bFial = true;
                }

                if (bFial)
                {
                    SendCallBack_OperatorOver(true, false, 0);
                    break;
                }
            }

            if (nNumValidUp == m_arrBallInfo.Count)
            {
                SendCallBack_OperatorOver(true, true, beatInfo.m_fBeatOffset);
            }
        }

        return true;
    }

    protected virtual bool _OnAfterDrag(CRhythmBeatInfo beatInfo)
    {
        if (IsAllBallDragged())
        {
        }
        return true;
    }

    protected virtual bool CheckDirection_AtDrag(float fAngle)
    {
        return false;
    }
    #endregion

    #region 回调接口
    /// <summary>
    /// A Miss always removes the ball, whatever the bKillBall argument says. The score is the
    /// rank's table value plus the fashion addition for that rank.
    /// </summary>
    protected void SendCallBack_OperatorOver(bool bKillBall, bool bBeatValid, float fOffset)
    {
        if (callBackOperatorOver != null)
        {
            CRhythmOverInfo rhythmOverInfo = CalcResultRank(bBeatValid, fOffset);
            rhythmOverInfo.m_bKillBall = bKillBall;
            if (rhythmOverInfo.m_ResultRank == BeatResultRank.Miss)
            {
                rhythmOverInfo.m_bKillBall = true;
            }
            rhythmOverInfo.m_nScore = _GetScoreByRank(rhythmOverInfo.m_ResultRank);
            rhythmOverInfo.m_nScore += FashionValueData.GetAdditionFashionValue(rhythmOverInfo.m_ResultRank, mAdditionList);
            rhythmOverInfo.m_nBonus = m_nBonus;
            
            m_BeatCount = 0;// 生成结果后，计数清除
            callBackOperatorOver(rhythmOverInfo);
        }
    }
    #endregion

    #region 处理复杂的逻辑
    /// <summary>
    /// 返回完美的返回
    /// </summary>
    /// <returns></returns>
    public CRhythmOverInfo GetPerfectOverInfo()
    {
        CRhythmOverInfo rhythmOverInfo = new CRhythmOverInfo();
        rhythmOverInfo.m_ResultRank = BeatResultRank.Perfect;
        rhythmOverInfo.m_nScore = _GetScoreByRank(rhythmOverInfo.m_ResultRank);
        rhythmOverInfo.m_nBonus = m_nBonus;
        return rhythmOverInfo;
    }

    /// <summary>
    /// 最后计算分数并判断是否关闭球
    /// </summary>
    protected virtual CRhythmOverInfo CalcResultRank(bool bBeatValid, float fOffset)
    {
        CRhythmOverInfo rhythmOverInfo = new CRhythmOverInfo();
        rhythmOverInfo.m_bBeatValid = bBeatValid;

        // 计算分数
        if (bBeatValid)
        {
            rhythmOverInfo.m_ResultRank = CRhythmRange.Instance.CalcResultRank_Fuzzy(fOffset, m_nDeltaFuzzy);
        }
        else
        {
            rhythmOverInfo.m_ResultRank = BeatResultRank.Miss;
        }

        return rhythmOverInfo;
    }

    /// <summary>
    /// By default the effect is shown at the bound ball's beat position.
    /// </summary>
    public virtual Vector3 GetShowEffectPos()
    {
        return m_RhythmBall.BeatPos;
    }

    public virtual bool NeedShowEffect()
    {
        return true;
    }
    #endregion
}
#endregion
