namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Tells that the friend application was sent, with the name that the Fri_ApplySuc tip shows.
    /// </summary>
    public class GameMsg_S2C_SendFriendApplySuc : GameMsgBase
    {
        public string m_strName = string.Empty;

        public GameMsg_S2C_SendFriendApplySuc()
            : base(GameMsgType.MSG_S2C_FriendApplicationSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFriendApplySuc();
        }
    }
}
