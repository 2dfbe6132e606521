using System.Collections.Generic;

/// <summary>
/// One round of the beat-ball stage, its ball slots in order; m_bAllEmpty when none of them holds a
/// ball.
/// </summary>
public class RainbowRoundInfo
{
    public List<RainbowBallType> BallList = new List<RainbowBallType>();
    public bool m_bAllEmpty = true;
}
