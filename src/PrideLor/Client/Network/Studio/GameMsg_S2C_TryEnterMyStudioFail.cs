namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Entering our own studio failed; the code is a TryEnterMyStudioError.
    /// </summary>
    public class GameMsg_S2C_TryEnterMyStudioFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_TryEnterMyStudioFail() : base(GameMsgType.MSG_S2C_TryEnterMyStudioFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TryEnterMyStudioFail();
        }
    }
}
