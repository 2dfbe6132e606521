namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The plain text activity (a notice on the activity page). It carries only the common activity header.
    /// </summary>
    public class PlainTextActivityInfo : CActivityCommonInfo
    {
    }
}
