namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// An invitation could not be sent; the code is an InviteStudioError.
    /// </summary>
    public class GameMsg_S2C_InviteStudioPlayerFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_InviteStudioPlayerFail() : base(GameMsgType.MSG_S2C_InviteStudioPlayerFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteStudioPlayerFail();
        }
    }
}
