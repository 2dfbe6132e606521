namespace PrideLor.Client.Logic.MonthCard
{
    /// <summary>
    /// The month card as the server last reported it: its state and whether today's gift was
    /// taken (0 not yet).
    /// </summary>
    public class MonthCardData
    {
        public static byte m_MonthCardState = 0;
        public static byte m_GetGift = 0;
    }
}
