/*
 * Decodes one piece entry: index, three names, demanded and held counts, money type and amount,
 * then a ushort-counted list of reward items.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternPieceInfo
    {
        public uint m_PieceIndex;
        public string m_PieceName = string.Empty;
        public string m_PieceIconName = string.Empty;
        public string m_PieceAtlasName = string.Empty;
        /// <summary>
        /// Read as a uint just before m_PieceCount; the code here never compares the two.
        /// </summary>
        public uint m_PieceDemanded;
        public uint m_PieceCount;
        public byte m_MoneyType;
        public int m_MoneyCount;
        public List<RewardItemElem> m_ListRewardItem = new List<RewardItemElem>();
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_PieceIndex = DataIn.GetUInt();
            m_PieceName = DataIn.GetPerfixString();
            m_PieceIconName = DataIn.GetPerfixString();
            m_PieceAtlasName = DataIn.GetPerfixString();
            m_PieceDemanded = DataIn.GetUInt();
            m_PieceCount = DataIn.GetUInt();
            m_MoneyType = DataIn.GetByte();
            m_MoneyCount = DataIn.GetInt();
            RewardItemElem itemInfo = null;
            // The count is a ushort. Items are appended to m_ListRewardItem without clearing it
            // first, so a count of zero leaves the list as it was.
            ushort tempLength = DataIn.GetUShort();
			for (int i = 0; i < tempLength; ++i)
            {
                itemInfo = new RewardItemElem();
                itemInfo.doDecode(DataIn);
                m_ListRewardItem.Add(itemInfo);
            }
        }
    }

}
