namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line and
    /// LanternRoom_WndControl, which reads it.
    /// </summary>
    public class GameMsg_S2C_QuitLanternRoomFail : GameMsgBase
    {
        public byte m_nErrorType;

        public GameMsg_S2C_QuitLanternRoomFail()
            : base(GameMsgType.MSG_S2C_QuitLanternRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLanternRoomFail();
        }
    }
}
