namespace PrideLor.Client.Common
{
    /// <summary>
    /// A length of time in seconds split into years (365 days), months (30 days), days, hours,
    /// minutes and seconds.
    /// </summary>
    public class GameTime
    {
        private const int SECONDS_MINUTE = 60;
        private const int SECONDS_HOUR = 60 * SECONDS_MINUTE;
        private const int SECONDS_DAY = 24 * SECONDS_HOUR;
        private const int SECONDS_MOUNTH = 30 * SECONDS_DAY;
        private const int SECONDS_YEAR = 365 * SECONDS_DAY;

        public int Year;
        public int Mounth;
        public int Day;
        public int Hour;
        public int Minute;
        public int Second;

        public GameTime()
        {
        }

        public GameTime(double seconds)
        {
            UpdateTime(seconds);
        }

        /// <summary>
        /// Takes a new length; a negative length counts as none.
        /// </summary>
        public void UpdateTime(double seconds)
        {
            long left = seconds > 0 ? (long)seconds : 0;
            Year = (int)(left / SECONDS_YEAR);
            left %= SECONDS_YEAR;
            Mounth = (int)(left / SECONDS_MOUNTH);
            left %= SECONDS_MOUNTH;
            Day = (int)(left / SECONDS_DAY);
            left %= SECONDS_DAY;
            Hour = (int)(left / SECONDS_HOUR);
            left %= SECONDS_HOUR;
            Minute = (int)(left / SECONDS_MINUTE);
            Second = (int)(left % SECONDS_MINUTE);
        }

        /// <summary>
        /// The time as hours:minutes:seconds, the hours counting the whole length.
        /// </summary>
        public string GetTime()
        {
            long hours = Hour + 24L * (Day + 30L * Mounth + 365L * Year);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, Minute, Second);
        }

        public override string ToString()
        {
            return GetTime();
        }
    }
}
