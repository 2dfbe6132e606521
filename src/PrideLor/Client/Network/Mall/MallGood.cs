using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// One goods record of the mall. Pay types 1 to 4 are M only, coupon, gold and bound M; a
    /// discount is a percentage where 100 is full price. The wire order is the order of the sale
    /// fields below.
    /// </summary>
    public class MallGood
    {
        public uint m_nType;                //道具ID
        public byte m_nPayType;
        public uint m_nCost;                //非装备的单价
        public uint m_nPrice;               //装备各时限的价格
        public uint m_nPrice1;
        public uint m_nPrice2;
        public uint m_nPrice3;
        public byte m_nDiscount;
        public byte m_nIsVip;               //享受折扣的最低VIP等级，0为非VIP商品
        public byte m_nUseChangePercent;    //可用点券的百分比
        public byte m_nOnlyM;
        public byte m_nHot;
        public byte m_nIsNew;
        public byte m_nRushBuy;
        public byte m_nIsChildData;
        private byte m_nPrecious;
        public bool bCanDesire;
        public uint m_nBuyMax;
        public uint m_nPatchPrice1;         //批量价格及其数量范围
        public uint m_nDiscount1Min;
        public uint m_nDiscount1Max;
        public uint m_nPatchPrice2;
        public uint m_nDiscount2Min;
        public uint m_nDiscount2Max;
        public byte m_nState;               //刷新时：1为上架或更新，其他为下架

        public CItemInfo m_ItemInfo;
        public int m_nSortedIndex;
        public uint m_nIndexInMap;          //装备为价格档位，其他为数量
        public byte m_CheckedPrice;
        public bool m_bUseCoupon;

        public uint TotalPrice { get; set; }

        /// <summary>
        /// Precious goods are shown but cannot be bought, wished for or put in the cart.
        /// </summary>
        public bool IsPrecious
        {
            get { return m_nPrecious > 0; }
        }

        public bool IsVip
        {
            get { return m_nIsVip > 0; }
        }

        /// <summary>
        /// The list price: an equip shows its first priced duration, anything else its unit cost.
        /// </summary>
        public uint ShowPrice
        {
            get
            {
                if (IsValid() && m_ItemInfo.IsEquip())
                {
                    if (m_nPrice > 0) return m_nPrice;
                    if (m_nPrice1 > 0) return m_nPrice1;
                    if (m_nPrice2 > 0) return m_nPrice2;
                    return m_nPrice3;
                }
                return m_nCost;
            }
        }

        /// <summary>
        /// A good is usable once its item info has been found.
        /// </summary>
        public bool IsValid()
        {
            return m_ItemInfo != null;
        }

        public MallGood Clone()
        {
            return (MallGood)MemberwiseClone();
        }

        /// <summary>
        /// The cart and child shop refresh a kept good with the mall's copy when this returns
        /// false, which their comments call a changed good: it is true only while the sale data of
        /// both is the same.
        /// </summary>
        public bool IsGoodsChanged(MallGood other)
        {
            return other != null && m_nType == other.m_nType && m_nPayType == other.m_nPayType &&
                m_nCost == other.m_nCost && m_nPrice == other.m_nPrice && m_nPrice1 == other.m_nPrice1 &&
                m_nPrice2 == other.m_nPrice2 && m_nPrice3 == other.m_nPrice3 && m_nDiscount == other.m_nDiscount &&
                m_nIsVip == other.m_nIsVip && m_nUseChangePercent == other.m_nUseChangePercent &&
                m_nPatchPrice1 == other.m_nPatchPrice1 && m_nPatchPrice2 == other.m_nPatchPrice2;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            m_nType = DataIn.GetUInt();
            m_nPayType = DataIn.GetByte();
            m_nCost = DataIn.GetUInt();
            m_nPrice = DataIn.GetUInt();
            m_nPrice1 = DataIn.GetUInt();
            m_nPrice2 = DataIn.GetUInt();
            m_nPrice3 = DataIn.GetUInt();
            m_nDiscount = DataIn.GetByte();
            m_nIsVip = DataIn.GetByte();
            m_nUseChangePercent = DataIn.GetByte();
            m_nOnlyM = DataIn.GetByte();
            m_nHot = DataIn.GetByte();
            m_nIsNew = DataIn.GetByte();
            m_nRushBuy = DataIn.GetByte();
            m_nIsChildData = DataIn.GetByte();
            m_nPrecious = DataIn.GetByte();
            bCanDesire = DataIn.GetBool();
            m_nBuyMax = DataIn.GetUInt();
            m_nPatchPrice1 = DataIn.GetUInt();
            m_nDiscount1Min = DataIn.GetUInt();
            m_nDiscount1Max = DataIn.GetUInt();
            m_nPatchPrice2 = DataIn.GetUInt();
            m_nDiscount2Min = DataIn.GetUInt();
            m_nDiscount2Max = DataIn.GetUInt();
            m_nState = DataIn.GetByte();
            return true;
        }
    }
}
