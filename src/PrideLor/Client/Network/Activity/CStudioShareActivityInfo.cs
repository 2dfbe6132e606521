using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The studio share activity: after the header, whether the first share can be done.
    /// </summary>
    public class CStudioShareActivityInfo : CActivityCommonInfo
    {
        public bool m_IsOpenShare;

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_IsOpenShare = DataIn.GetBool();
            }
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.Activity_StudioShare;
        }
    }
}
