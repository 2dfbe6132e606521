using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The coin exchange activity: the coin item, how many the player holds, and the exchange
    /// tiers. After the header: item type, coin count, then a ushort count of tiers.
    /// </summary>
    public class ItemRewardActivityInfo : CActivityCommonInfo
    {
        public uint m_ItemType;
        public int m_CoinCount;
        public List<ItemRewardInfo> m_ListRewardInfo = new List<ItemRewardInfo>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_ItemType = DataIn.GetUInt();
                m_CoinCount = DataIn.GetInt();
                m_ListRewardInfo.Clear();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    ItemRewardInfo info = new ItemRewardInfo();
                    info.doDecode(DataIn);
                    m_ListRewardInfo.Add(info);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.Activity_ItemReward;
        }
    }
}
