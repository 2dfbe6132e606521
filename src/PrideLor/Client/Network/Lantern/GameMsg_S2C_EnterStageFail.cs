namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Why a lantern stage could not be entered: the error type, then the tips key of its text.
    /// </summary>
    public class GameMsg_S2C_EnterStageFail : GameMsgBase
    {
        public byte m_ErrorType;
        public string m_strError = string.Empty;

        public GameMsg_S2C_EnterStageFail()
            : base(GameMsgType.MSG_S2C_EnterStageFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterStageFail();
        }
    }
}
