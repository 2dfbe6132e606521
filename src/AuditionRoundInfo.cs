using System.Collections.Generic;

/// <summary>
/// One round of the audition stage, the arrows to press in order; m_bAllEmpty when it has none.
/// </summary>
public class AuditionRoundInfo
{
    public List<AuditionBallInfo> BallList = new List<AuditionBallInfo>();
    public bool m_bAllEmpty = true;
}
