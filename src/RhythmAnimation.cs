using UnityEngine;

/// <summary>
/// The balls of the rhythm stage; CRhythmMatch sets their speed from the track length and steps
/// them each frame of the match. Each OnAddRoundBall event puts a ball of its type at the track's
/// begin; the track's end, the check point, is where the ball is hit.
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
