using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The fresher gift days: a ushort count of day records.
    /// </summary>
    public class FresherRewardData
    {
        public List<FresherRewardInfo> mFresherRewardInfo = new List<FresherRewardInfo>();

        public void doDecode(NetReadBuffer DataIn)
        {
            mFresherRewardInfo.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                FresherRewardInfo info = new FresherRewardInfo();
                info.doDecode(DataIn);
                mFresherRewardInfo.Add(info);
            }
        }
    }
}
