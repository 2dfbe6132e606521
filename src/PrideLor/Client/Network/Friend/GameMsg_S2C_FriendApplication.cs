namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// A player applies to be this player's friend: who it is, as the accept window shows it.
    /// </summary>
    public class GameMsg_S2C_FriendApplication : GameMsgBase
    {
        public uint m_nRoleID;
        public string m_strRoleName = string.Empty;
        public byte m_nSex;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;

        public GameMsg_S2C_FriendApplication()
            : base(GameMsgType.MSG_S2C_FriendApplication)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FriendApplication();
        }
    }
}
