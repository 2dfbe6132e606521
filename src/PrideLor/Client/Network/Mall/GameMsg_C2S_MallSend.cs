/*
 * Builds the client request that gives goods to another role; AddGood fills the list, and doEncode
 * then writes the role, the goods and the message.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Gives goods to another role: the role given to, a ushort count of goods, then the giver's
    /// message.
    /// </summary>
    public class GameMsg_C2S_MallSend : GameMsgBase
    {
        public uint nDestRoleID;
        public string strInfo = string.Empty;
        public List<PeddleGood> aListGood = new List<PeddleGood>();

        public GameMsg_C2S_MallSend()
            : base(GameMsgType.MSG_C2S_MALL_SEND)
        {
        }

        /// <summary>
        /// Appends each good in call order, which is also the order in which the goods are encoded.
        /// </summary>
        public void AddGood(PeddleGood aGood)
        {
            aListGood.Add(aGood);
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(nDestRoleID);
            // The count is written before the goods so that the reader knows how many PeddleGood
            // entries follow; strInfo comes after the goods, not next to nDestRoleID.
            DataOut.PutUShort((ushort)aListGood.Count);
            for (int i = 0; i < aListGood.Count; i++)
            {
                aListGood[i].doEncode(DataOut);
            }
            DataOut.PutString(strInfo);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallSend();
        }
    }
}
