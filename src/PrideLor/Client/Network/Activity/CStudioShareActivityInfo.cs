using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The studio share activity: after the header, whether the first share can be done, then its
    /// times, title and text.
    /// </summary>
    public class CStudioShareActivityInfo : CActivityTextInfo
    {
        public bool m_IsOpenShare;

        protected override void DecodeBody(NetReadBuffer DataIn)
        {
            m_IsOpenShare = DataIn.GetBool();
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.Activity_StudioShare;
        }
    }
}
