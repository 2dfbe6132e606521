namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// The answer to the login request.
    /// </summary>
    public class GameMsg_LoginResult : GameMsgBase
    {
        public int nResult;
        public string m_strError = string.Empty;

        public GameMsg_LoginResult()
            : base(GameMsgType.MSG_ACCOUNT_LoginResult)
        {
        }

        /// <summary>
        /// The result byte (0 logged in), then the error text's tips key.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            nResult = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_LoginResult();
        }
    }
}
