using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// The ball track that the ball stages' animations (CHeartBeatTGAni, RainbowAnimation,
/// RhythmAnimation) share; their matches set the ball speed and step it each frame. A ball that
/// the mode's event adds starts at the begin point, moves toward the check point at BallSpeed on
/// the match clock and goes once past it. A ball added to be judged waits for the dancer's press
/// (m_BeatBtns) within its check window, the check point to its right edge either side, and is
/// judged as an audition round of one arrow is (TranditionalResult): a press in the window ranks
/// Perfect to Bad by its distance from the check point; a press of another type, or no press
/// before the ball leaves the window, is a Miss and breaks the combo. A press with no ball in the
/// window is not judged. Each judged ball is told to the animation's own object (OnBallJudged,
/// then the round's marks kept until its key ball) and the combo to the objects below it
/// (OnBeatCombo).
/// </summary>
public abstract class CMatchBallAnimation : MonoBehaviour
{
    /// <summary>
    /// A ball waiting for its press: its type, the press type that fits it, its round and whether
    /// it is the round's key ball (its last); its rank once judged.
    /// </summary>
    protected class Ball
    {
        public GameObject Object;
        public byte Type;
        public byte Press;
        public int Round;
        public bool KeyBall;
        public WrappedInt Rank = new WrappedInt();
    }

    [SerializeField]
    protected CMatchBase m_Match;

    [SerializeField]
    protected Transform m_BeginPos;

    [SerializeField]
    protected Transform m_CheckPos;

    [SerializeField]
    private Transform m_CheckEdgeRight;

    [SerializeField]
    private GameObject m_BallPrefab;

    /// <summary>
    /// The dancer's press buttons, one of each press type of the mode; each tells OnBeatDown.
    /// </summary>
    [SerializeField]
    private MatchBeatButton[] m_BeatBtns;

    private float mBallSpeed;
    private float mCheckRange;
    private List<GameObject> mBalls = new List<GameObject>();
    private List<Ball> mWaitingBalls = new List<Ball>();
    private TranditionalResult mResult = new TranditionalResult();
    private WrappedInt mCombo = new WrappedInt();
    private WrappedInt mRoundMark = new WrappedInt();
    private List<WrappedInt> mRoundRank = new List<WrappedInt>();

    /// <summary>
    /// Set by the match as it prepares a dancer's timeline, so the judging starts over.
    /// </summary>
    public float BallSpeed
    {
        set
        {
            mBallSpeed = value;
            mCheckRange = Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckPos.position.x);
            mResult.InitResult(mCheckRange);
            mCombo.Value = 0;
            mRoundMark.Value = 0;
            mRoundRank.Clear();
        }
    }

    /// <summary>
    /// The last judged ball's mark.
    /// </summary>
    protected WrappedInt BeatMark
    {
        get { return mResult.LatestRoundMark; }
    }

    /// <summary>
    /// The hits in a row, up to and with the last judged ball.
    /// </summary>
    protected WrappedInt Combo
    {
        get { return mCombo; }
    }

    /// <summary>
    /// The marks of the round's balls judged so far, up to and with its key ball.
    /// </summary>
    protected WrappedInt RoundMark
    {
        get { return mRoundMark; }
    }

    /// <summary>
    /// The ranks of the round's balls judged so far, in order.
    /// </summary>
    protected List<WrappedInt> RoundRank
    {
        get { return mRoundRank; }
    }

    private float Direction
    {
        get { return m_CheckPos.position.x >= m_BeginPos.position.x ? 1f : -1f; }
    }

    public void OnUpdate()
    {
        float move = m_Match.DeltaTime * mBallSpeed * Direction;
        for (int i = mBalls.Count - 1; i >= 0; i--)
        {
            Move(mBalls[i], move);
            if (Offset(mBalls[i]) > 0f)
            {
                Destroy(mBalls[i]);
                mBalls.RemoveAt(i);
            }
        }
        foreach (Ball ball in mWaitingBalls)
        {
            Move(ball.Object, move);
        }
        while (mWaitingBalls.Count > 0 && Offset(mWaitingBalls[0].Object) > mCheckRange)
        {
            mResult.AddRoundMiss(1);
            Judge();
        }
    }

    /// <summary>
    /// A press of the dancer's button of that type (the mode's beat type value).
    /// </summary>
    public void OnBeatDown(byte beatType)
    {
        if (mWaitingBalls.Count > 0)
        {
            Ball ball = mWaitingBalls[0];
            float offset = Offset(ball.Object);
            if (Mathf.Abs(offset) <= mCheckRange)
            {
                if (ball.Press == beatType)
                {
                    mResult.AddRoundCheck(offset, 1);
                }
                else
                {
                    mResult.AddRoundMiss(1);
                }
                Judge();
            }
        }
    }

    /// <summary>
    /// A new ball at the begin point; null where there is no ball prefab.
    /// </summary>
    protected GameObject AddBall()
    {
        GameObject ball = NewBall();
        if (ball != null)
        {
            mBalls.Add(ball);
        }
        return ball;
    }

    /// <summary>
    /// A new ball to be judged, of that type and press type, in that round; null where there is no
    /// ball prefab.
    /// </summary>
    protected GameObject AddBall(byte type, byte press, int round, bool keyBall)
    {
        GameObject ball = NewBall();
        if (ball != null)
        {
            mWaitingBalls.Add(new Ball { Object = ball, Type = type, Press = press, Round = round, KeyBall = keyBall });
        }
        return ball;
    }

    private GameObject NewBall()
    {
        if (m_BallPrefab == null)
        {
            return null;
        }
        GameObject ball = Instantiate(m_BallPrefab, m_BeginPos.position, Quaternion.identity) as GameObject;
        if (ball != null)
        {
            ball.transform.parent = transform;
            ball.transform.position = m_BeginPos.position;
        }
        return ball;
    }

    private void Move(GameObject ball, float move)
    {
        Vector3 pos = ball.transform.position;
        pos.x += move;
        ball.transform.position = pos;
    }

    /// <summary>
    /// How far the ball is past the check point (less than 0 before it).
    /// </summary>
    private float Offset(GameObject ball)
    {
        return (ball.transform.position.x - m_CheckPos.position.x) * Direction;
    }

    /// <summary>
    /// The front ball takes the result's rank and mark: a hit adds to the combo, a Miss ends it.
    /// </summary>
    private void Judge()
    {
        Ball ball = mWaitingBalls[0];
        mWaitingBalls.RemoveAt(0);
        ball.Rank.Value = mResult.LatestRoundRank.Value;
        mCombo.Value = ball.Rank.Value == (int)BeatResultRank.Miss ? 0 : mCombo.Value + 1;
        mRoundMark.Value += mResult.LatestRoundMark.Value;
        mRoundRank.Add(ball.Rank);
        Debug.Log(GetType().Name + ": " + ball.Object.name + " " + (BeatResultRank)ball.Rank.Value + ", mark " + BeatMark.Value + ", combo " + mCombo.Value);
        Destroy(ball.Object);
        SendMessage("OnBallJudged", ball, SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("OnBeatCombo", mCombo.Value, SendMessageOptions.DontRequireReceiver);
        if (ball.KeyBall)
        {
            mRoundMark.Value = 0;
            mRoundRank.Clear();
        }
    }
}
