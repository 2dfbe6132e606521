namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// An entry of the activity page's list: the header of an open activity, copied.
    /// </summary>
    public class AllActivityInfo : CActivityCommonInfo
    {
        public AllActivityInfo(CActivityCommonInfo info) : base(info)
        {
        }
    }
}
