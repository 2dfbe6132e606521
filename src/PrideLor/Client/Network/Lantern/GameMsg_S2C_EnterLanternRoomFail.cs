namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Entering a lantern room failed; the screens show the tips "EnterLanternRoomFail_" + the error.
    /// </summary>
    public class GameMsg_S2C_EnterLanternRoomFail : GameMsgBase
    {
        public byte m_nErrorType;

        public GameMsg_S2C_EnterLanternRoomFail()
            : base(GameMsgType.MSG_S2C_EnterLanternRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterLanternRoomFail();
        }
    }
}
