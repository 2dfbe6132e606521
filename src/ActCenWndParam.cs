/// <summary>
/// Opening parameter of the activity centre: the activity type whose item is selected once the
/// list arrives.
/// </summary>
public class ActCenWndParam
{
    public byte m_ActType;
}
