/*
 * Reads search results as a ushort count, then that many PlayerInfo records, each reading its own
 * fields from the shared buffer; the list is created with the message, so it is never null.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The players a search found.
    /// </summary>
    public class GameMsg_S2C_FindPlayerResult : GameMsgBase
    {
        public List<PlayerInfo> list = new List<PlayerInfo>();

        public GameMsg_S2C_FindPlayerResult()
            : base(GameMsgType.MSG_S2C_FindPlayerResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A count of 0 reads nothing more and leaves the list empty.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                PlayerInfo info = new PlayerInfo();
                info.doDecode(DataIn);
                list.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FindPlayerResult();
        }
    }
}
