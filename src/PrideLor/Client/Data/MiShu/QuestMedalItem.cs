namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// A medal a quest rewards; m_IsVIP marks a medal of the VIP reward.
    /// </summary>
    public class QuestMedalItem
    {
        public int m_MedalId;
        public bool m_IsVIP;
    }
}
