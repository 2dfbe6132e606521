namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Why the answer to a lantern invitation failed, as a tips key.
    /// </summary>
    public class GameMsg_S2C_AnswerLanternRequestFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_AnswerLanternRequestFail()
            : base(GameMsgType.MSG_S2C_AnswerLanternRequestFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AnswerLanternRequestFail();
        }
    }
}
