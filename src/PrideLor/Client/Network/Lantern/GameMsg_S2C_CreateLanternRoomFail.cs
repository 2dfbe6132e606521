namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Why the lantern room was not made, a byte that names its tip.
    /// </summary>
    public class GameMsg_S2C_CreateLanternRoomFail : GameMsgBase
    {
        public byte m_nErrorType;

        public GameMsg_S2C_CreateLanternRoomFail()
            : base(GameMsgType.MSG_S2C_CreateLanternRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateLanternRoomFail();
        }
    }
}
