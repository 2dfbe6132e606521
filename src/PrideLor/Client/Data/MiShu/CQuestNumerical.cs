using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// A numeric reward of a quest (money, experience ...): its kind and amount; m_IsVIP marks a
    /// reward of the VIP reward.
    /// </summary>
    public class CQuestNumerical : INumericalInfo
    {
        public ItemNumerical_Type m_ItemType;
        public int m_nValue;
        public bool m_IsVIP;

        public ItemNumerical_Type CoinType
        {
            get { return m_ItemType; }
        }

        public int Value
        {
            get { return m_nValue; }
        }
    }
}
