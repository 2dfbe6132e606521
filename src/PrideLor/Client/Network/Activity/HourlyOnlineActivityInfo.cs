namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The hourly online activity. It carries only the common activity header.
    /// </summary>
    public class HourlyOnlineActivityInfo : CActivityCommonInfo
    {
    }
}
