namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Searches a player by id or by name with the four filters, in the order the friend screen fills them.
    /// </summary>
    public class GameMsg_C2S_FindPlayer : GameMsgBase
    {
        public byte m_nFindFriendTypeIndex;
        public uint m_nFindRoleID;
        public string m_strFindRoleName = string.Empty;
        public byte m_nFindLevelIndex;
        public byte m_nFindSexIndex;
        public byte m_nFindAgeIndex;
        public byte m_nFindConstellationIndex;

        public GameMsg_C2S_FindPlayer()
            : base(GameMsgType.MSG_C2S_FindPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nFindFriendTypeIndex);
            DataOut.PutUInt(m_nFindRoleID);
            DataOut.PutString(m_strFindRoleName);
            DataOut.PutByte(m_nFindLevelIndex);
            DataOut.PutByte(m_nFindSexIndex);
            DataOut.PutByte(m_nFindAgeIndex);
            DataOut.PutByte(m_nFindConstellationIndex);
            return true;
        }
    }
}
