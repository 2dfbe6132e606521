namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// The login request. NetworkMgr keeps the last one sent and sends it again when
    /// SendLoginMessage is called after a connection opens.
    /// </summary>
    public class GameMsg_C2S_Login : GameMsgBase
    {
        public string m_strAccountName = string.Empty;
        public string m_arPwd = string.Empty;
        public byte m_nPID;
        public string m_nPUID = string.Empty;
        public string m_strToken = string.Empty;
        public byte m_nVID;
        public byte m_PackageType;
        public string m_phoneNumber = string.Empty;

        public GameMsg_C2S_Login()
            : base(GameMsgType.MSG_ACCOUNT_Login)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strAccountName);
            DataOut.PutString(m_arPwd);
            DataOut.PutByte(m_nPID);
            DataOut.PutString(m_nPUID);
            DataOut.PutString(m_strToken);
            DataOut.PutByte(m_nVID);
            DataOut.PutByte(m_PackageType);
            DataOut.PutString(m_phoneNumber);
            return true;
        }
    }
}
