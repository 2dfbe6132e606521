/*
 * Decodes the invitations the player has left, followed by a ushort-counted list of the friend IDs
 * that can no longer be invited.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The friend invitations left and the friends that can no longer be invited.
    /// </summary>
    public class GameMsg_S2C_RefreshFriendInviteInfo : GameMsgBase
    {
        public ushort m_nInviteCount;
        public List<uint> m_ListInvalidFriendID = new List<uint>();

        public GameMsg_S2C_RefreshFriendInviteInfo()
            : base(GameMsgType.MSG_S2C_RefreshFriendInviteInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nInviteCount = DataIn.GetUShort();
            // The list is cleared before the loop, so decoding into the same instance again
            // replaces the list instead of adding to it.
            m_ListInvalidFriendID.Clear();
            // count is read once, when the loop starts; with a count of 65535, i last runs at
            // 65534, so the ushort counter never wraps.
            for (ushort i = 0, count = DataIn.GetUShort(); i < count; i++)
            {
                m_ListInvalidFriendID.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshFriendInviteInfo();
        }
    }
}
