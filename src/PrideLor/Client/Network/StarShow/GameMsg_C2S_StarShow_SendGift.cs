/*
 * Sends material gifts as a 16-bit count followed by one unsigned item id per entry, in list
 * order.
 */
using System.Collections.Generic;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 赠送材料 MSG_C2S_StarShow_SendGift
    /// </summary>
    public class GameMsg_C2S_StarShow_SendGift : GameMsgBase
    {
        public List<uint> m_ItemList;

        public GameMsg_C2S_StarShow_SendGift()
            : base(GameMsgType.MSG_C2S_StarShow_SendGift)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // A null list is sent as count 0 with no ids. Duplicates are not merged; for example,
            // [7, 7] sends 2, then 7 twice.
            ushort count = 0;
            if (null != m_ItemList)
            {
                count = (ushort)m_ItemList.Count;
            }
            DataOut.PutUShort(count);
            for (ushort i = 0; i < count; ++i)
            {
                DataOut.PutUInt(m_ItemList[i]);
            }
            return true;
        }
    }
}
