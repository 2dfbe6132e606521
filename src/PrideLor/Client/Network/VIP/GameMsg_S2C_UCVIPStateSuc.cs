/*
 * Decodes the successful UC VIP reward status reply: a ushort count, then that many UCVIPInfoMsg
 * entries, each of which decodes itself from the same buffer into ucvipMsgs.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The reward status of each UC VIP level, a ushort count of UCVIPInfoMsg.
    /// </summary>
    public class GameMsg_S2C_UCVIPStateSuc : GameMsgBase
    {
        public List<UCVIPInfoMsg> ucvipMsgs = new List<UCVIPInfoMsg>();

        public GameMsg_S2C_UCVIPStateSuc()
            : base(GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first means that decoding into a reused message replaces the last entries
            // instead of appending to them.
            ucvipMsgs.Clear();
            // A count of 0 leaves the list empty, and a ushort caps the list at 65535 entries.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                UCVIPInfoMsg info = new UCVIPInfoMsg();
                info.doDecode(DataIn);
                ucvipMsgs.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UCVIPStateSuc();
        }
    }
}
