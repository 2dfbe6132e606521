using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Invites the ticked players to the room: a ushort count, a uint role id each, then the invite
    /// type.
    /// </summary>
    public class GameMsg_C2S_InvitePlayer : GameMsgBase
    {
        public List<uint> m_listInviteeID = new List<uint>();
        public byte m_nInviteType;

        public GameMsg_C2S_InvitePlayer()
            : base(GameMsgType.MSG_C2S_InvitePlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listInviteeID.Count);
            for (int i = 0; i < m_listInviteeID.Count; i++)
            {
                DataOut.PutUInt(m_listInviteeID[i]);
            }
            DataOut.PutByte(m_nInviteType);
            return true;
        }
    }
}
