using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The festival free gifts: a ushort count of gifts, each an index and a state (1 once taken).
    /// </summary>
    public class FestivalFreeGiftInfo
    {
        public List<FestivalFreeGiftItem> m_FreeGiftIndex = new List<FestivalFreeGiftItem>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_FreeGiftIndex.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                FestivalFreeGiftItem item = new FestivalFreeGiftItem();
                item.m_Index = DataIn.GetByte();
                item.m_State = DataIn.GetByte();
                m_FreeGiftIndex.Add(item);
            }
        }
    }
}
