namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Why a stage could not be skipped: the tips key of its text.
    /// </summary>
    public class GameMsg_S2C_SkipStageFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_SkipStageFail()
            : base(GameMsgType.MSG_S2C_BuyStageFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SkipStageFail();
        }
    }
}
