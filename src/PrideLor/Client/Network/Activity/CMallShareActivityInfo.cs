using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The mall share activity: whether the first share can be done, whether its reward was taken,
    /// and its details, read after the header in that order.
    /// </summary>
    public class CMallShareActivityInfo : CActivityCommonInfo
    {
        public bool m_IsOpenShare;
        public bool m_IsAlreadyGet;
        public CMallShareActivity m_MallShareInfo = new CMallShareActivity();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_IsOpenShare = DataIn.GetBool();
                m_IsAlreadyGet = DataIn.GetBool();
                m_MallShareInfo.doDecode(DataIn);
            }
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.Activity_MallShare;
        }
    }
}
