/*
 * Encodes a request for particular mall goods by their uint ids. doEncode writes a ushort count,
 * then each id in list order, and CreateMsg returns an empty instance.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Asks about some goods: a ushort count of the goods ids asked about.
    /// </summary>
    public class GameMsg_C2S_MallSomeGoods : GameMsgBase
    {
        public List<uint> aListType = new List<uint>();

        public GameMsg_C2S_MallSomeGoods()
            : base(GameMsgType.MSG_C2S_MALL_GETSOMEGOODS)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The count comes first so the reader knows how many uint ids follow.
            DataOut.PutUShort((ushort)aListType.Count);
            for (int i = 0; i < aListType.Count; i++)
            {
                DataOut.PutUInt(aListType[i]);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallSomeGoods();
        }
    }
}
