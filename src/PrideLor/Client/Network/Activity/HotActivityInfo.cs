namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// An entry of the hot activity strip: the header of an open activity, copied.
    /// </summary>
    public class HotActivityInfo : CActivityCommonInfo
    {
        public HotActivityInfo(CActivityCommonInfo info) : base(info)
        {
        }
    }
}
