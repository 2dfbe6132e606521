/*
 * Builds the request to change the notes on one friend and sends it at once; nothing is stored on
 * the client.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// Friend requests the screens send.
    /// </summary>
    public class FriendMsgSender
    {
        public static void SendReworkFriendNotesMsg(string notes, uint roleID)
        {
            GameMsg_C2S_ReworkFriendNotes msg = new GameMsg_C2S_ReworkFriendNotes();
            msg.m_nRoleID = roleID;
            // A null note is sent as an empty string rather than left null in the message.
            msg.m_strNotes = notes ?? string.Empty;
            NetworkMgr.SendMsg(msg);
        }
    }
}
