using System.Collections.Generic;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// One cloth of a star's title suit: the cloth, the charm level it needs, and its choices of
    /// valid time, each with what it costs and its index in the table.
    /// </summary>
    public class CExchangeExtern
    {
        public uint ExchangeItemID;
        public string m_strName = string.Empty;
        public string SuitName = string.Empty;
        public byte CharmLv;
        public byte Sex;
        public int SuitIndex;
        public List<int> Matune = new List<int>();
        public List<CItemReward> ConsumItemList = new List<CItemReward>();
        public List<ushort> IndexIds = new List<ushort>();

        public CItemReward GetConsumItemByIndex(int index)
        {
            return index >= 0 && index < ConsumItemList.Count ? ConsumItemList[index] : null;
        }

        /// <summary>
        /// The cloth with the valid time of that choice.
        /// </summary>
        public CItemReward GetExchangeItemByIndex(int index)
        {
            CItemReward item = new CItemReward();
            item.ItemId = ExchangeItemID;
            item.Count = 1;
            item.Matune = index >= 0 && index < Matune.Count ? Matune[index] : 0;
            return item;
        }

        public ushort GetIndexId(int index)
        {
            return index >= 0 && index < IndexIds.Count ? IndexIds[index] : (ushort)0;
        }
    }
}
