namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line and
    /// InfocardUI_Control, which reads it.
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
