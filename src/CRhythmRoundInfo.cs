using System.Collections.Generic;

/// <summary>
/// One round of the rhythm stage, its ball slots in order; m_bAllEmpty when none of them holds a
/// ball.
/// </summary>
public class CRhythmRoundInfo
{
    public List<RhythmBallType> BallList = new List<RhythmBallType>();
    public bool m_bAllEmpty = true;
}
