using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// An amount of one currency, read as a byte currency type and an int amount.
    /// </summary>
    public class CRewardMoneyElem
    {
        public Money_Type m_nCurrencyType = Money_Type.None;
        public int m_nAmount;

        /// <summary>
        /// The tips key of the currency's name; empty for a currency with no name.
        /// </summary>
        public string CurrencyTypeAssetsName
        {
            get
            {
                switch (m_nCurrencyType)
                {
                    case Money_Type.MB:
                        return "Goods_Mcoin";
                    case Money_Type.MBbind:
                        return "Goods_MbindCoin";
                    case Money_Type.GoldCoin:
                        return "Goods_Gold";
                    default:
                        return string.Empty;
                }
            }
        }

        public bool Load(XQFileStream file)
        {
            m_nCurrencyType = (Money_Type)file.ReadByte();
            file.ReadInt(ref m_nAmount);
            return true;
        }
    }
}
