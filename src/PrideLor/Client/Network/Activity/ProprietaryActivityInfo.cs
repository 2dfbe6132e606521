namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The official iPhone build's own activity. It carries only the common activity header.
    /// </summary>
    public class ProprietaryActivityInfo : CActivityCommonInfo
    {
    }
}
