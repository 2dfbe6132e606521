/// <summary>
/// Missing from the first commit and written from its user (AuditionAnimation): one arrow of an
/// audition round.
/// </summary>
public class AuditionBallInfo
{
    public AuditionBallType m_BallType;
}
