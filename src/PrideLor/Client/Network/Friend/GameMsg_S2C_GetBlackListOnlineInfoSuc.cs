/*
 * Reads the black list with online states as a ushort count followed by that many
 * FriendMsgOnlineInfo records, decoded one after another from the same buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The black list with each player's online state.
    /// </summary>
    public class GameMsg_S2C_GetBlackListOnlineInfoSuc : GameMsgBase
    {
        public List<FriendMsgOnlineInfo> m_PlayerList = new List<FriendMsgOnlineInfo>();

        public GameMsg_S2C_GetBlackListOnlineInfoSuc()
            : base(GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The list is not cleared first, so entries add to whatever an earlier decode left; on
            // a fresh instance a count of 3 gives exactly 3 entries.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                FriendMsgOnlineInfo info = new FriendMsgOnlineInfo();
                info.doDecode(DataIn);
                m_PlayerList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBlackListOnlineInfoSuc();
        }
    }
}
