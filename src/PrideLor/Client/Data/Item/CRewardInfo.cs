using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// A reward of money, bound money and items: two ints, then a ushort count of items.
    /// </summary>
    public class CRewardInfo
    {
        public int m_nMoney;
        public int m_nBindMoney;
        public List<CItemReward> m_ListRewardItems = new List<CItemReward>();

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            file.ReadInt(ref m_nMoney);
            file.ReadInt(ref m_nBindMoney);
            m_ListRewardItems.Clear();
            ushort count = file.ReadUShort();
            for (ushort i = 0; i < count; ++i)
            {
                CItemReward item = new CItemReward();
                item.Load(file);
                m_ListRewardItems.Add(item);
            }
            return true;
        }
    }
}
