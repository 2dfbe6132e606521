namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// A studio state change failed; the code is a ChangeStudioStateError.
    /// </summary>
    public class GameMsg_S2C_StudioChangeStateFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_StudioChangeStateFail() : base(GameMsgType.MSG_S2C_ChangeStudioStateFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioChangeStateFail();
        }
    }
}
