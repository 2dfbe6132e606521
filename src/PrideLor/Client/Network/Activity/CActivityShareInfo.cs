namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One entry of AllActivityData's share list.
    /// </summary>
    public class CActivityShareInfo
    {
    }
}
