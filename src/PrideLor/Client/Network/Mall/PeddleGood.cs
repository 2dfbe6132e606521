/*
 * Describes one mall item being bought or exchanged, with its item ID, payment type, quantity or
 * index, cost and coupon use. doDecode and doEncode read and write the same fields in the same
 * order, so a decoded instance re-encodes to the same layout.
 */
namespace PrideLor.Client.Network.Mall
{
    //兑换物品数据结构
    public class PeddleGood
    {
        public uint m_nType;         //道具ID
        public byte m_nPayType;      //购买道具使用的货币类型 参考PAYTYPE
        public uint m_nSelIndex;     //商品数量，表示叠加道具的具体数值,如果是回购则是对象的索引值
        public uint m_nCost;         //兑换花费的数量
        public bool m_bUseCoupon;    //是否使用了优惠券
        
        public PeddleGood() { }
        /// <summary>
        /// Returns false and leaves the defaults in place when the buffer is null.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nType = DataIn.GetUInt();
                m_nPayType = DataIn.GetByte();
                m_nSelIndex = DataIn.GetUInt();
                m_nCost = DataIn.GetUInt();
                m_bUseCoupon = DataIn.GetBool();
                return true;
            }
            return false;
        }

        public bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nType);
                DataOut.PutByte(m_nPayType);
                DataOut.PutUInt(m_nSelIndex);
                DataOut.PutUInt(m_nCost);
                DataOut.PutBool(m_bUseCoupon);
                return true;
            }
            return false;
        }
    };
}
