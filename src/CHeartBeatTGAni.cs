using UnityEngine;

/// <summary>
/// The drum section's balls of the heart beat stage. CHeartBeatMatch sets the ball speed from the
/// distance to the check point and steps it each frame; each OnRoundBall event puts a ball of its
/// type on the track.
/// </summary>
public class CHeartBeatTGAni : CMatchBallAnimation
{
    private void OnRoundBall(TimeLineElement tle)
    {
        GameObject ball = AddBall();
        if (ball != null)
        {
            ball.name = ((TaiguBallType)tle.GetParamByIndex(0)).ToString();
        }
    }
}
