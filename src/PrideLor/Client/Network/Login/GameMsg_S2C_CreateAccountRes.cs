namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// The answer to the account registration.
    /// </summary>
    public class GameMsg_S2C_CreateAccountRes : GameMsgBase
    {
        public int m_nRes;
        public string m_strError = string.Empty;

        public GameMsg_S2C_CreateAccountRes()
            : base(GameMsgType.MSG_ACCOUNT_CreateAccountResult)
        {
        }

        /// <summary>
        /// The result byte (1 made), then the error text's tips key.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateAccountRes();
        }
    }
}
