namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// A player left the black list: the player's role id.
    /// </summary>
    public class GameMsg_S2C_RemoveBlackListSuc : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_S2C_RemoveBlackListSuc()
            : base(GameMsgType.MSG_S2C_RemoveBlackListSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveBlackListSuc();
        }
    }
}
