using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The hourly online activity: after the header, its times, title and text.
    /// </summary>
    public class HourlyOnlineActivityInfo : CActivityTextInfo
    {
        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.Activity_HourlyOnline;
        }
    }
}
