/*
 * Decodes the list of players who can be invited. doDecode clears the list, reads a ushort count,
 * then lets each InviteePlayerInfo decode itself from the buffer in order.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The players who may be invited to the room: a ushort count, then each player.
    /// </summary>
    public class GameMsg_S2C_GetInviteeListSuc : GameMsgBase
    {
        public List<InviteePlayerInfo> m_InviteeList = new List<InviteePlayerInfo>();

        public GameMsg_S2C_GetInviteeListSuc()
            : base(GameMsgType.MSG_S2C_GetInviteeListSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared first, so a reused instance never carries entries from an earlier message.
            m_InviteeList.Clear();
            // A count of 0 leaves the list empty, and the loop never reads past the last entry.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                InviteePlayerInfo info = new InviteePlayerInfo();
                info.doDecode(DataIn);
                m_InviteeList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInviteeListSuc();
        }
    }
}
