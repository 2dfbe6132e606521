/*
 * Reads one temporary player list with online states: a list-type byte, then a ushort count, then
 * that many FriendMsgOnlineInfo records from the same buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// A temporary list (FriendTempType) with each player's online state.
    /// </summary>
    public class GameMsg_S2C_GetTempListPlayerOnlineInfoSuc : GameMsgBase
    {
        public byte m_nListType;
        public List<FriendMsgOnlineInfo> m_PlayerList = new List<FriendMsgOnlineInfo>();

        public GameMsg_S2C_GetTempListPlayerOnlineInfoSuc()
            : base(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The type byte precedes the count, so swapping these reads would misalign every
            // record; bytes giving type 1 and count 2 set m_nListType to 1 and add two entries.
            m_nListType = DataIn.GetByte();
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
            return new GameMsg_S2C_GetTempListPlayerOnlineInfoSuc();
        }
    }
}
