namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The mall share activity. It carries only the common activity header.
    /// </summary>
    public class CMallShareActivityInfo : CActivityCommonInfo
    {
    }
}
