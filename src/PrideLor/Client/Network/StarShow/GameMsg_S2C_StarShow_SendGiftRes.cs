/*
 * Decodes the reply to sending gifts: a StarShowGiftRes byte, a show-tips flag, an unsigned added
 * favor, then a count-prefixed list of unsigned item ids.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 赠送材料返回 MSG_S2C_StarShow_SendGiftRes
    /// </summary>
    public class GameMsg_S2C_StarShow_SendGiftRes : GameMsgBase
    {
        public StarShowGiftRes m_Res;
        public bool m_NeedShowTips;
        public uint m_nAddFavor;
        public List<uint> m_ItemList;

        public GameMsg_S2C_StarShow_SendGiftRes()
            : base(GameMsgType.MSG_S2C_StarShow_SendGiftRes)
        {
        }


        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Res = (StarShowGiftRes)DataIn.GetByte();
            m_NeedShowTips = DataIn.GetBool();
            m_nAddFavor = DataIn.GetUInt();
            // The list is created before the count is read, so a count of 0 leaves it empty, never
            // null; for example, count 2 appends two ids in order.
            m_ItemList = new List<uint>();
            ushort count = DataIn.GetUShort();
            for (ushort i = 0; i < count; ++i)
            {
                m_ItemList.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SendGiftRes();
        }
    }
}
