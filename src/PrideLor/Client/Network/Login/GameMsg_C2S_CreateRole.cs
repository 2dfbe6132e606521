namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// Asks to create the account's role with a nickname and a sex; answered by
    /// MSG_S2C_CreateRoleSuc (the role enters the world) or MSG_S2C_CreateRoleFail.
    /// </summary>
    public class GameMsg_C2S_CreateRole : GameMsgBase
    {
        public string m_strRoleName = string.Empty;
        public byte m_nSex;

        public GameMsg_C2S_CreateRole()
            : base(GameMsgType.MSG_C2S_CreateRole)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strRoleName);
            DataOut.PutByte(m_nSex);
            return true;
        }
    }
}
