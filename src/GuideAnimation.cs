/*
 * Runs the guided rhythm-matching rounds. OnMatchPrepare must run first to size the grading bands
 * and build the twelve-ball grid. FirstRound, SecondRound or ThirdRound then opens a round, and
 * Update slides the time line rightwards each frame. Rounds 1 and 3 queue operators on balls and a
 * line through SetMatchBall; each finished step reports through OpStepOver, which enables the next
 * operator or sets mOpFinish after the last. A round closes on a drum press routed to OnDrumBeat
 * or when the line passes m_TimeLineEnd, and CloseRound grades it, finishes the operators, returns
 * pooled lines and hands control to the match coroutine.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

public class GuideAnimation : MonoBehaviour
{
    private const int MaxBallNum = 6;

    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private GuideMatch m_Match;
    [SerializeField]
    private GuideSound m_Sound;

    [SerializeField]
    private GameObject m_BallCaptain;
    [SerializeField]
    private Transform m_BallPosLT;
    [SerializeField]
    private Transform m_BallPosRB;
    [SerializeField]
    private Transform m_BallRotT2B;
    [SerializeField]
    private Transform m_BallRotB2T;
    [SerializeField]
    private Transform m_BallRotT2T;
    [SerializeField]
    private GameObject m_BallPreb;
    [SerializeField]
    private GameObject m_LinePreb;

    [SerializeField]
    private GameObject m_TimeLine;
    [SerializeField]
    private GameObject m_TimeLineSharp;
    [SerializeField]
    private PlayMakerFSM m_TimeLineEffect;
    [SerializeField]
    private Transform m_TimeLineBegin;
    [SerializeField]
    private Transform m_TimeLineEnd;
    /// <summary>
    /// World units per second the time line moves along x; it is not serialized, so this value is
    /// always the one used.
    /// </summary>
    private float mTimeLineSpeed = 0.75f;
    [SerializeField]
    private Transform m_CheckLine;
    [SerializeField]
    private Transform m_CheckEdgeRight;
    [SerializeField]
    private GuideDrumBeat m_DrumBeatBtn;
    [SerializeField]
    private Animation[] m_RoundRankAni;

    [SerializeField]
    private ParticleSystem m_EndSuccessPS;
    [SerializeField]
    private ParticleSystem m_EndFailurePS;

    // 当前回合的索引
    private int mRoundIndex;

    // 当前回合是否开启
    private bool mRoundOpen;

    // 时间线滑动到最右是否已经操作完成
    private bool mOpFinish;

    /// <summary>
    /// Half-widths of the grading bands around m_CheckLine, filled by OnMatchPrepare as fractions
    /// of mTotalRange, so the Perfect band lies inside Cool, which lies inside Good, which lies
    /// inside the total band.
    /// </summary>
    private float mTotalRange;
    private float mPerfectRange;
    private float mCoolRange;
    private float mGoodRange;
    /// <summary>
    /// The rank animation now shown, kept so the next result can stop and hide it before another
    /// plays.
    /// </summary>
    private Animation mPlayingRankAni;

    // 暂存使用后Line
    private List<GuideLine> mUnuselines = new List<GuideLine>();
    // 正在使用的Lines
    private List<GuideLine> mUsinglines = new List<GuideLine>();


    // 当前回合中的操作
    private List<GuideOperator> mRoundOperators = new List<GuideOperator>();

    /// <summary>
    /// Twelve balls built by OnMatchPrepare: index 2i is the top ball of column i and index 2i+1
    /// the bottom ball of the same column.
    /// </summary>
    private GuideBall[] mBallArr;

    // 未使用的failure粒子
    private List<ParticleSystem> mUnusedEndFailure = new List<ParticleSystem>();
    // 已使用的failure粒子
    private List<ParticleSystem> mUsingEndFailure = new List<ParticleSystem>();

    // 未使用的sucess粒子
    private List<ParticleSystem> mUnusedEndSuccess = new List<ParticleSystem>();
    // 已使用的sucess粒子
    private List<ParticleSystem> mUsingEndSuccess = new List<ParticleSystem>();
       
    /// <summary>
    /// Orthographic size is (800 / width) / (480 / height): a 1600x960 screen gives 0.5 / 0.5 = 1,
    /// and a 1600x800 screen gives 0.5 / 0.6, about 0.83.
    /// </summary>
    void Start()
    {
        if (null != m_Camera)
        {
            float vScale = 800f / Screen.width;
            float hScale = 480f / Screen.height;
            m_Camera.orthographicSize = 1f * vScale / hScale; 
        }
    }

    // Update is called once per frame
    void Update()
    {
       
        if (this.mRoundOpen)
        {
            // 推导时间轴当前位置
            float pass = Time.deltaTime * mTimeLineSpeed;
            // Only x changes, by speed times frame time, so at 0.75 units per second a 60 fps
            // frame moves the line about 0.0125 units.
            Vector3 pos = this.m_TimeLine.transform.position;
            pos.x = this.m_TimeLine.transform.position.x + pass;
            this.m_TimeLine.transform.position = pos;

            // 点击范围
            if (this.mRoundIndex != 1)
            {
                // Outside round 1 the drum handle is shown only while the line is within
                // mTotalRange of m_CheckLine on either side; round 1 leaves the handle as it is.
                float distance = this.m_TimeLine.transform.position.x - this.m_CheckLine.position.x;
                if (distance >= -this.mTotalRange && distance <= this.mTotalRange)
                {
                    this.m_DrumBeatBtn.Handle.gameObject.SetActive(true);
                }
                else
                {
                    this.m_DrumBeatBtn.Handle.gameObject.SetActive(false);
                }
            }
          

            // 如果时间轴滑动到最右端了 评为miss
            if (this.m_TimeLine.transform.position.x > this.m_TimeLineEnd.position.x)
            {
                // FirstRound turns drum clicks off, so in round 1 reaching the end is what closes
                // the round: Perfect if every operator finished, Miss otherwise. In the other
                // rounds, reaching the end without a press is a Miss.
                if(mRoundIndex == 1)
                {
                    // 操作完毕
                    if (this.mOpFinish)
                    {
                        this.CloseRound(BeatResultRank.Perfect);
                    }
                    else
                    {
                        this.CloseRound(BeatResultRank.Miss);
                    }
                }
                else
                {
                    this.CloseRound(BeatResultRank.Miss);
                }
              
            } 
        }

    }

    /// <summary>
    /// Takes the line at the front of the unused pool, or instantiates a new inactive one under
    /// m_BallCaptain on the UI layer when the pool is empty. Either way the line is recorded in
    /// mUsinglines so CloseRound can return it; a reused line keeps its old transform, so the
    /// caller must place it.
    /// </summary>
    private GuideLine ObtainLine()
    {
        GuideLine line = null;
        if(this.mUnuselines.Count > 0)
        {
            line = this.mUnuselines[0];
            this.mUnuselines.RemoveAt(0);
            this.mUsinglines.Add(line);
        }
        else
        {
            GameObject goLine = GameObject.Instantiate(this.m_LinePreb) as GameObject;
            goLine.name = "Line";
            goLine.transform.parent = this.m_BallCaptain.transform;
            goLine.transform.localScale = Vector3.one;
            goLine.layer = (int)GameLayer.UI;
            goLine.SetActive(false);
            line = goLine.GetComponent<GuideLine>();
            this.mUsinglines.Add(line);
        }
        return line;
    }

    /// <summary>
    /// Numbers each operator by its position before adding it, so the first one gets OpStep 0;
    /// OpStepOver uses these steps to find the next operator. Null is ignored.
    /// </summary>
    private void AddRoundOperator(GuideOperator op)
    {
        if(null != op)
        {
            op.OpStep = this.mRoundOperators.Count;
            op.Prepare();
            this.mRoundOperators.Add(op);
        }
    }

    /// <summary>
    /// Finishes every operator with the round's rank and empties the list, so the next round's
    /// operators start again at step 0.
    /// </summary>
    private void ClearRoundOperator(BeatResultRank rank)
    {
        int size = this.mRoundOperators.Count;
        for (int i = 0; i < size; ++i)
        {
            this.mRoundOperators[i].Finish(rank);
        }
        this.mRoundOperators.Clear();
    }

    // 关闭当前回合
    private void CloseRound(BeatResultRank rank)
    {
        // 回调结果给父组件
        this.gameObject.SendMessage("OnBeatResult", rank, SendMessageOptions.DontRequireReceiver);

        // SendMessage is synchronous, so OnBeatResult on this same object has already run by now;
        // the drum then stays locked until a round method re-enables it.
        if (null != this.m_DrumBeatBtn)
        {
            this.m_DrumBeatBtn.EnableClick = false;
        }

        // 关闭当前回合
        this.ClearRoundOperator(rank);

        // Clearing both flags makes Update and OnDrumBeat ignore the round until the next round
        // method reopens it.
        this.mRoundOpen = false;
        this.mOpFinish = false;

        // Every line handed out this round goes back to the pool; ClearRoundOperator has already
        // ended them.
        this.mUnuselines.AddRange(this.mUsinglines);
        this.mUsinglines.Clear();

        this.m_TimeLine.SetActive(false);

        // Only Miss goes to PlayerMiss; every other rank, Bad included, goes to PlayerDone, run as
        // a coroutine on this component.
        if(rank == BeatResultRank.Miss)
        {
            base.StartCoroutine(this.m_Match.PlayerMiss());
        }
        else
        {
            base.StartCoroutine(this.m_Match.PlayerDone());
        }
        
    }

    // 当鼓被按的时候
    private void OnDrumBeat()
    {
        // The time line is hidden on any press, even when no round is open.
        this.m_TimeLine.SetActive(false);
        if (this.mRoundOpen)
        {

            if (null != this.m_DrumBeatBtn)
            {
                this.m_DrumBeatBtn.PlayDrumBeating();

                this.m_DrumBeatBtn.Handle.gameObject.SetActive(false);

            }

            // The click effect is moved to the time line's current x so it shows where the press
            // landed.
            if (null != this.m_TimeLineEffect)
            {
                Vector3 pos = this.m_TimeLineEffect.gameObject.transform.position;
                pos.x = this.m_TimeLine.transform.position.x;
                this.m_TimeLineEffect.gameObject.transform.position = pos;
                this.m_TimeLineEffect.gameObject.SetActive(true);
                this.m_TimeLineEffect.SendEvent("clickeffect");
            }
        
          
            // 判断是否回合操作全部完成
            if (this.mOpFinish)
            {
                // The press is graded by position only when the operators are done. Round 2 starts
                // with mOpFinish true, so any press there is graded; in round 3 a press before the
                // last operator finishes is a Miss.
                BeatResultRank rank = this.CheckResult();
                this.CloseRound(rank);
            }
            else
            {
                this.CloseRound(BeatResultRank.Miss);
            }
        }
    }

    /// <summary>
    /// Bands are tested from narrowest outwards and the first match wins. With mTotalRange 1.3 the
    /// bands are 0.3, 0.7, 1.1 and 1.3, so a distance of -0.5 is Cool, 1.2 is Bad and 1.4 is Miss.
    /// </summary>
    private BeatResultRank CheckResult()
    {
        BeatResultRank rank = BeatResultRank.None;
        float distance = this.m_TimeLine.transform.position.x - this.m_CheckLine.position.x;
        if (distance >= -this.mPerfectRange && distance <= this.mPerfectRange)
        {
            rank = BeatResultRank.Perfect;
        }
        else if (distance >= -this.mCoolRange && distance <= this.mCoolRange)
        {
            rank = BeatResultRank.Cool;
        }
        else if (distance >= -this.mGoodRange && distance <= this.mGoodRange)
        {
            rank = BeatResultRank.Good;
        }
        else if (distance >= -this.mTotalRange && distance <= this.mTotalRange)
        {
            rank = BeatResultRank.Bad;
        }
        else
        {
            rank = BeatResultRank.Miss;
        }
        return rank;
    }

    // 当回合结果产生的时候
    private void OnBeatResult(BeatResultRank rank)
    {
        // The animation index is the rank's numeric value minus one, so a rank with value 1 plays
        // element 0. Indexes past the array's end play nothing, and round 1 never shows a rank
        // animation.
        int key = (int)rank - 1;
        if ( key < this.m_RoundRankAni.Length && this.mRoundIndex != 1)
        {
            if (null != this.mPlayingRankAni)
            {
                this.mPlayingRankAni.Stop();
                this.mPlayingRankAni.gameObject.SetActive(false);
            }

            this.mPlayingRankAni = this.m_RoundRankAni[key];
            this.mPlayingRankAni.gameObject.SetActive(true);
            this.mPlayingRankAni.Play();
           

        }
    }


    // 两轮匹配鼓点
    private void SetMatchBall()
    {
        {
           
            // Step 0 is a single-press operator on ball 1, the bottom ball of column 0.
            GuideSingleOp op = new GuideSingleOp();
            //中间单个Ball
            this.mBallArr[1].ClickCount = 1;
            op.Ani = this;
            op.Sound = this.m_Sound;
            op.OpElement = this.mBallArr[1];
            op.HasGuide = true;
            this.AddRoundOperator(op);
           

            // Step 1 is one grouped operator on the top ball of column 1 (index 2) and the bottom
            // ball of column 2 (index 5), joined by a line.
            GuideMultiOp multiOp = new GuideMultiOp();

            {
                // ball1
                GuideBall ball1 = this.mBallArr[2];
                ball1.ClickCount = 1;
                multiOp.AddElement(ball1);

                // ball2
                GuideBall ball2 = this.mBallArr[5];
                ball2.ClickCount = 1;
                multiOp.AddElement(ball2);

                Vector3 pos2 = ball2.transform.position;
                Vector3 pos1 = ball1.transform.position;

                // addline
                GuideLine line = this.ObtainLine();
                if (null != line)
                {
                    // The line starts at ball1 and takes one of three preset rotations: T2T when
                    // the heights are equal within Mathf.Approximately, T2B when ball1 is higher,
                    // and B2T otherwise.
                    Quaternion rotation = line.transform.rotation;
                    if (Mathf.Approximately(pos1.y, pos2.y))
                    {
                        rotation = this.m_BallRotT2T.rotation;
                    }
                    else if (pos1.y > pos2.y)
                    {
                        rotation = this.m_BallRotT2B.rotation;
                    }
                    else
                    {
                        rotation = this.m_BallRotB2T.rotation;
                    }

                    line.transform.position = pos1;
                    line.transform.rotation = rotation;
                    multiOp.AddElement(line);
                }
            }

            multiOp.Ani = this;
            multiOp.Sound = this.m_Sound;
            multiOp.HasGuide = true;
            this.AddRoundOperator(multiOp);

          
            // 零时添加一次 每次都需要回归一下
            this.mUnusedEndFailure.AddRange(this.mUsingEndFailure);
            // Particles handed out by PlayEndFailure and PlayEndSuccess return to their pools only
            // here, when a new set of operators is built.
            this.mUsingEndFailure.Clear();
            
            this.mUnusedEndSuccess.AddRange(this.mUsingEndSuccess);
            this.mUsingEndSuccess.Clear();
        }
    }


    // 准备
    public void OnMatchPrepare()
    {
        // The ranges scale with the gap between m_CheckEdgeRight and m_CheckLine; Perfect, Cool
        // and Good take 3, 7 and 11 thirteenths of it.
        float distance = Mathf.Abs(this.m_CheckEdgeRight.position.x - this.m_CheckLine.position.x);

        this.mTotalRange = distance;
        this.mPerfectRange = (3 * this.mTotalRange) / 13;
        this.mCoolRange = (7 * this.mTotalRange) / 13;
        this.mGoodRange = (11 * this.mTotalRange) / 13;

        this.m_DrumBeatBtn.EnableClick = false;

        // Six columns with two balls each.
        this.mBallArr = new GuideBall[12];

        // Column spacing puts column 0 at m_BallPosLT.x and column 5 at m_BallPosRB.x; a 5-unit
        // gap gives columns 1 unit apart.
        float vBase = (this.m_BallPosRB.position.x - this.m_BallPosLT.position.x) / 5;
        for (int i = 0; i < 6; ++i)
        {
            Vector3 pos = this.m_BallPosLT.position;
            pos.z = -0.5f;

            int index = 2 * i;
            pos.x += vBase * i;
            GameObject goTemp = new GameObject();
            goTemp.name = "Up" + i.ToString();
            goTemp.transform.parent = this.m_BallCaptain.transform;
            goTemp.transform.position = pos;
            goTemp.transform.localScale = Vector3.one;
            goTemp.layer = (int)GameLayer.UI;
            GameObject goBall = GameObject.Instantiate(this.m_BallPreb) as GameObject;
            goBall.name = "Ball";
            goBall.transform.parent = goTemp.transform;
            goBall.transform.localPosition = Vector3.zero;
            goBall.transform.localScale = Vector3.one;
            goBall.layer = (int)GameLayer.UI;
            // Balls stay hidden until GuideElement.Begin activates them.
            goBall.SetActive(false);
            GuideBall ball = goBall.GetComponent<GuideBall>();
            this.mBallArr[index] = ball;
            // This overrides the zero local position set just above: the ball stays at its holder
            // in x and y, and its local z becomes twice its index, so index 4 gets z 8.
            this.mBallArr[index].transform.localPosition = new Vector3(0, 0, index * 2f);

            index = 2 * i + 1;
            // The bottom ball shares the column's x but takes m_BallPosRB's y.
            pos.y = this.m_BallPosRB.position.y;
            goTemp = new GameObject();
            goTemp.name = "Down" + i.ToString();
            goTemp.transform.parent = this.m_BallCaptain.transform;
            goTemp.transform.position = pos;
            goTemp.transform.localScale = Vector3.one;
            goTemp.layer = (int)GameLayer.UI;
            goBall = GameObject.Instantiate(this.m_BallPreb) as GameObject;
            goBall.name = "Ball";
            goBall.transform.parent = goTemp.transform;
            goBall.transform.localPosition = Vector3.zero;
            goBall.transform.localScale = Vector3.one;
            goBall.layer = (int)GameLayer.UI;
            goBall.SetActive(false);
            ball = goBall.GetComponent<GuideBall>();
            this.mBallArr[index] = ball;
            this.mBallArr[index].transform.localPosition = new Vector3(0, 0, index * 2);
        }

    }

    // 第一轮玩法
    public void FirstRound()
    {
        // In round 1 the operators must be completed, drum clicks stay off, and Update closes the
        // round at the end of the line.
        this.mRoundIndex = 1;
        this.m_TimeLine.SetActive(true);
        this.m_TimeLineSharp.SetActive(false);

        Vector3 pos = this.m_TimeLine.transform.position;
        pos.x = this.m_TimeLineBegin.position.x;
        this.m_TimeLine.transform.position = pos;

        this.SetMatchBall();

        this.mRoundOpen = true;
        this.mOpFinish = false;
        // Only the first operator is enabled here; OpStepOver enables the rest one at a time.
        this.mRoundOperators[0].Enable();

        this.m_DrumBeatBtn.EnableClick = false;
    }

    // 第二轮玩法
    public void SecondRound()
    {
        // Round 2 builds no operators, because CloseRound left the list empty, and starts with
        // mOpFinish true, so only the timing of the drum press decides the rank.
        this.mRoundIndex = 2;
        this.m_TimeLine.SetActive(true);
        this.m_TimeLineSharp.SetActive(true);

        Vector3 pos = this.m_TimeLine.transform.position;
        pos.x = this.m_TimeLineBegin.position.x;
        this.m_TimeLine.transform.position = pos;

        this.mRoundOpen = true;
        this.mOpFinish = true;
        

        this.m_DrumBeatBtn.EnableClick = true;
    }

    // 第三轮玩法
    public void ThirdRound()
    {
        // Round 3 combines both: the operators must finish first, and then the drum press is
        // graded.
        this.mRoundIndex = 3;
        this.m_TimeLine.SetActive(true);
        this.m_TimeLineSharp.SetActive(true);
        Vector3 pos = this.m_TimeLine.transform.position;
        pos.x = this.m_TimeLineBegin.position.x;
        this.m_TimeLine.transform.position = pos;
        this.SetMatchBall();

        this.mRoundOpen = true;
        this.mOpFinish = false;
        this.mRoundOperators[0].Enable();

        this.m_DrumBeatBtn.EnableClick = true;
    }

    // 回合中的操作已经完成了一步
    public void OpStepOver(int opStep)
    {
        // Steps outside the list are ignored, as in round 2 where the list is empty. With two
        // operators, step 0 enables operator 1 and step 1 sets mOpFinish.
        if (opStep >= 0 && opStep < this.mRoundOperators.Count)
        {
            if (opStep == this.mRoundOperators.Count - 1)
            {
                // 最后一个 标记完成
                this.mOpFinish = true;
            }
            else
            {
                // 不是最后一个 使能下一个
                int nextOp = opStep + 1;
                this.mRoundOperators[nextOp].Enable();
            }
            
        }
    }

    #region 结束失败和结束成功粒子

    // 获取未使用的EndSuccess粒子
    private ParticleSystem ObtainEndSuccess()
    {
        // Same pooling as ObtainLine: take the front of the unused list, or create a stopped
        // instance under m_BallCaptain, and record it as in use.
        ParticleSystem ps = null;

        if(this.mUnusedEndSuccess.Count > 0)
        {
            ps = this.mUnusedEndSuccess[0];
            this.mUnusedEndSuccess.RemoveAt(0);
            this.mUsingEndSuccess.Add(ps);
        }
        else
        {
            ParticleSystem psIns = ParticleSystem.Instantiate(this.m_EndSuccessPS) as ParticleSystem;
            psIns.name = "EndSuccess";
            psIns.transform.parent = this.m_BallCaptain.transform;
            psIns.transform.localScale = Vector3.one;
            psIns.Stop();

            ps = psIns;
            this.mUsingEndSuccess.Add(ps);
        }
        return ps;
    }

    // 获取未使用的EndFailue粒子
    private ParticleSystem ObtainEndFailure()
    {
        ParticleSystem ps = null;

        if (this.mUnusedEndFailure.Count > 0)
        {
            ps = this.mUnusedEndFailure[0];
            this.mUnusedEndFailure.RemoveAt(0);
            this.mUsingEndFailure.Add(ps);
        }
        else
        {
            ParticleSystem psIns = ParticleSystem.Instantiate(this.m_EndFailurePS) as ParticleSystem;
            psIns.name = "EndFailure";

            psIns.transform.parent = this.m_BallCaptain.transform;
            psIns.transform.localScale = Vector3.one;
            psIns.Stop();

            ps = psIns;
            this.mUsingEndFailure.Add(ps);
        }
        return ps;
    }


    /// <summary>
    /// The particle is positioned first and then reparented to this object's parent; setting parent
    /// keeps the world position just assigned.
    /// </summary>
    public void PlayEndFailure(Vector3 pos)
    {
        ParticleSystem ps = this.ObtainEndFailure();
        ps.transform.position = pos;
        ps.transform.parent = this.gameObject.transform.parent;
        ps.Play();
    }

    public void PlayEndSuccess(Vector3 pos)
    {
        ParticleSystem ps = this.ObtainEndSuccess();
        ps.transform.position = pos;
        ps.transform.parent = this.gameObject.transform.parent;
        ps.Play();
    }
    #endregion
}
