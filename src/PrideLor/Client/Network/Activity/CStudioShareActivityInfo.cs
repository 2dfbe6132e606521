namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The studio share activity. It carries only the common activity header.
    /// </summary>
    public class CStudioShareActivityInfo : CActivityCommonInfo
    {
    }
}
