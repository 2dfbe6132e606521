using System.Collections.Generic;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// One exchange-shop entry: the item it gives, the items it asks for, and its prices. The
    /// shops that derive from it read their own prices after the shared part.
    /// </summary>
    public class MallExchangeInfoBase
    {
        public uint m_nIndex;
        public RewardItemElem m_ExchangeItem = new RewardItemElem();
        public List<RewardItemElem> m_ListRequestItem = new List<RewardItemElem>();
        public uint m_nMBCount;
        public uint m_nBindMBCount;
        public uint m_nGoldCoin;
        public bool m_nAlreadyHave;

        /// <summary>
        /// The id of the item the entry gives.
        /// </summary>
        public uint ExchangeItemId
        {
            get { return m_ExchangeItem.m_nItemID; }
        }

        public virtual bool AlreadyHave
        {
            get { return m_nAlreadyHave; }
        }

        /// <summary>
        /// Index, the item given, the ushort-counted items asked for it, then the bought flag.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUInt();
            m_ExchangeItem = DataIn.GetIDoDecode<RewardItemElem>();
            m_ListRequestItem = DataIn.GetList<RewardItemElem>();
            m_nAlreadyHave = DataIn.GetBool();
        }
    }
}
