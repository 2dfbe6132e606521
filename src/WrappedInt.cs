/// <summary>
/// An int held by reference, so a result object can hand out counters and marks that it keeps
/// updating.
/// </summary>
public class WrappedInt
{
    public int Value;
}
