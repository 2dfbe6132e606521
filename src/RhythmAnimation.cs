using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Missing from the first commit and written from its user (CRhythmMatch, which sets the ball
/// speed from the track length and steps it each frame of the match): the balls of the rhythm
/// stage. Each OnAddRoundBall event puts a ball of its type at the track's begin; the balls move
/// toward the track's end (the hit point) at BallSpeed on the match clock and go once past it.
/// </summary>
public class RhythmAnimation : MonoBehaviour
{
    [SerializeField]
    private CRhythmMatch m_Match;

    [SerializeField]
    private Transform m_TrackBegin;

    [SerializeField]
    private Transform m_TrackEnd;

    [SerializeField]
    private RhythmBall m_BallPrefab;

    private float mBallSpeed;
    private List<RhythmBall> mBalls = new List<RhythmBall>();

    public float TrackLength
    {
        get { return Mathf.Abs(m_TrackEnd.position.x - m_TrackBegin.position.x); }
    }

    public float BallSpeed
    {
        set { mBallSpeed = value; }
    }

    public void OnUpdate()
    {
        float direction = m_TrackEnd.position.x >= m_TrackBegin.position.x ? 1f : -1f;
        float move = m_Match.DeltaTime * mBallSpeed * direction;
        for (int i = mBalls.Count - 1; i >= 0; i--)
        {
            RhythmBall ball = mBalls[i];
            Vector3 pos = ball.transform.position;
            pos.x += move;
            ball.transform.position = pos;
            if ((pos.x - m_TrackEnd.position.x) * direction > 0f)
            {
                mBalls.RemoveAt(i);
                Destroy(ball.gameObject);
            }
        }
    }

    private void OnAddRoundBall(TimeLineElement tle)
    {
        if (m_BallPrefab == null)
        {
            return;
        }
        RhythmBall ball = Instantiate(m_BallPrefab, m_TrackBegin.position, Quaternion.identity) as RhythmBall;
        if (ball != null)
        {
            ball.BallType = (RhythmBallType)tle.GetParamByIndex(0);
            ball.transform.parent = transform;
            ball.transform.position = m_TrackBegin.position;
            mBalls.Add(ball);
        }
    }
}
