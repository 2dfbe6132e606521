/*
 * Reads the black list as a ushort count followed by that many FriendMsgInfo records, each
 * decoding itself from the same buffer in turn.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The player's black list, sent once the player is in the world.
    /// </summary>
    public class GameMsg_S2C_BlackList : GameMsgBase
    {
        public List<FriendMsgInfo> m_BlackList = new List<FriendMsgInfo>();

        public GameMsg_S2C_BlackList()
            : base(GameMsgType.MSG_S2C_BlackList)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A ushort count caps the list at 65535 entries; 0 leaves it empty, and a second
            // decode appends to the existing list.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                FriendMsgInfo info = new FriendMsgInfo();
                info.doDecode(DataIn);
                m_BlackList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlackList();
        }
    }
}
