namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Changes the note the player keeps for a friend.
    /// </summary>
    public class GameMsg_C2S_ReworkFriendNotes : GameMsgBase
    {
        public uint m_nRoleID;
        public string m_strNotes = string.Empty;

        public GameMsg_C2S_ReworkFriendNotes()
            : base(GameMsgType.MSG_C2S_ReworkFriendNotes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strNotes);
            return true;
        }
    }
}
