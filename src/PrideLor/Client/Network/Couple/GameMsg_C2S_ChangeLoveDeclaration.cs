/*
 * Pairs a request that sends a new love declaration string with the server's success reply, which
 * returns the declaration read as a prefixed string.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_C2S_ChangeLoveDeclaration : GameMsgBase
    {
        public string m_NewDeclaration = string.Empty;
        public GameMsg_C2S_ChangeLoveDeclaration() : base(GameMsgType.MSG_C2S_ChangeLoveDeclaration) 
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The field defaults to an empty string, so an unset declaration still encodes; the
            // buffer must be non-null.
            DataOut.PutString(m_NewDeclaration);
            return true;
        }
    }

    public class GameMsg_S2C_ChangeLoveDeclarationSuc : GameMsgBase
    {
        public string m_NewDeclaration = string.Empty;
        public GameMsg_S2C_ChangeLoveDeclarationSuc() : base(GameMsgType.MSG_S2C_ChangeLoveDeclarationSuc)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewDeclaration = DataIn.GetPerfixString();
            return true;
        }
        /// <summary>
        /// Factory that returns a fresh, undecoded instance typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLoveDeclarationSuc();
        }
    }
}
