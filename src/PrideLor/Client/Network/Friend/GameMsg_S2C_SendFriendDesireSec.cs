namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// A wish-list item was given to a friend: the friend and the item.
    /// </summary>
    public class GameMsg_S2C_SendFriendDesireSec : GameMsgBase
    {
        public uint m_nRoleID;
        public uint m_nItemID;

        public GameMsg_S2C_SendFriendDesireSec()
            : base(GameMsgType.MSG_S2C_SendFriendDesireSec)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nItemID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFriendDesireSec();
        }
    }
}
