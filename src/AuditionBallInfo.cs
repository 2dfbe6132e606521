/// <summary>
/// One arrow of an audition round.
/// </summary>
public class AuditionBallInfo
{
    public AuditionBallType m_BallType;
}
