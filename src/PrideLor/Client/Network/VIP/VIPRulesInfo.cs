namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// One VIP activation rule: the recharge needed and the VIP days it gives.
    /// </summary>
    public class VIPRulesInfo
    {
        public int m_NeedMoney;
        public int m_VIPDays;
    }
}
