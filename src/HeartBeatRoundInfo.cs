/// <summary>
/// One round of the heart beat stage, its type and, for a drum round, its balls.
/// </summary>
public class HeartBeatRoundInfo
{
    public TraditionalType m_RoundType;
    public TaiguRoundInfo m_TaiguInfo;
}
