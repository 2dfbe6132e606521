namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// The registration of a new account.
    /// </summary>
    public class GameMsg_C2S_CreateAccount : GameMsgBase
    {
        public byte m_PackageType;
        public byte m_nVID;
        public string m_strAccount = string.Empty;
        public string m_arPwd = string.Empty;

        public GameMsg_C2S_CreateAccount()
            : base(GameMsgType.MSG_ACCOUNT_CreateAccount)
        {
        }

        /// <summary>
        /// The account, the password's hash, the package type and the version, as the login sends
        /// them.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strAccount);
            DataOut.PutString(m_arPwd);
            DataOut.PutByte(m_PackageType);
            DataOut.PutByte(m_nVID);
            return true;
        }
    }
}
