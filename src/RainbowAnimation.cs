using UnityEngine;

/// <summary>
/// The balls of the beat-ball stage; RainbowMatch sets their speed from the distance to the check
/// point and steps them each frame of the match. Each OnRoundBall event puts a ball of its colour
/// on the track. During a long empty stretch (OnHideUIBegin to OnHideUIEnd) the ball track is
/// hidden.
/// </summary>
public class RainbowAnimation : CMatchBallAnimation
{
    [SerializeField]
    private GameObject m_TrackUI;

    private void OnRoundBall(TimeLineElement tle)
    {
        RainbowBallType type = (RainbowBallType)tle.GetParamByIndex(0);
        Debug.Log("RainbowAnimation: ball " + type + ((bool)tle.GetParamByIndex(1) ? ", the round's key ball" : string.Empty));
        GameObject ball = AddBall();
        if (ball != null)
        {
            ball.name = type.ToString();
        }
    }

    private void OnHideUIBegin(TimeLineElement tle)
    {
        if (m_TrackUI != null)
        {
            m_TrackUI.SetActive(false);
        }
    }

    private void OnHideUIEnd(TimeLineElement tle)
    {
        if (m_TrackUI != null)
        {
            m_TrackUI.SetActive(true);
        }
    }
}
