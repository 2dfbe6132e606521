using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The plain text activity (a notice on the activity page): after the header, its times, title
    /// and text.
    /// </summary>
    public class PlainTextActivityInfo : CActivityTextInfo
    {
        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.Activity_PlainText;
        }
    }
}
