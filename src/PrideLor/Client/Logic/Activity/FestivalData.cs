using PrideLor.Client.Common;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Activity
{
    /// <summary>
    /// The Christmas activity's time. m_XmasActivityTime is the seconds until it starts while above
    /// 0, 0 while it runs and below 0 once it is over; MainLogic counts it down each frame.
    /// </summary>
    public static class FestivalData
    {
        public static float m_XmasActivityTime;

        /// <summary>
        /// The "AllActivitiesConfig" block of the create-role message: the activity's time as an
        /// int of seconds. No block leaves it running.
        /// </summary>
        public static void SerializeFesticalData(NetReadBuffer dataIn)
        {
            m_XmasActivityTime = dataIn != null ? dataIn.GetInt() : 0;
        }

        public static void ClearFestivalDataCache()
        {
            m_XmasActivityTime = 0;
        }

        /// <summary>
        /// The seconds left as hours:minutes:seconds.
        /// </summary>
        public static string GetTimeStr(int seconds)
        {
            return new GameTime(seconds).GetTime();
        }
    }
}
