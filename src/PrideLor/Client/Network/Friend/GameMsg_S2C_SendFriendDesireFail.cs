namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Giving a friend a wish-list item failed: the tips key of the error.
    /// </summary>
    public class GameMsg_S2C_SendFriendDesireFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_SendFriendDesireFail()
            : base(GameMsgType.MSG_S2C_SendFriendDesireFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFriendDesireFail();
        }
    }
}
