using UnityEngine;

/// <summary>
/// Missing from the first commit and written from its user (CRhythmMatch, which sets the ball
/// speed from the track length and steps it each frame of the match): the balls of the rhythm
/// stage. Each OnAddRoundBall event puts a ball of its type at the track's begin; the track's
/// end, the check point, is where the ball is hit.
/// </summary>
public class RhythmAnimation : CMatchBallAnimation
{
    public float TrackLength
    {
        get { return Mathf.Abs(m_CheckPos.position.x - m_BeginPos.position.x); }
    }

    private void OnAddRoundBall(TimeLineElement tle)
    {
        GameObject ball = AddBall();
        if (ball != null)
        {
            ball.GetComponent<RhythmBall>().BallType = (RhythmBallType)tle.GetParamByIndex(0);
        }
    }
}
