/*
 * Decodes the server's failure reply to accepting a couple request: the payload is one prefixed
 * error string, and decoding always reports success.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_S2C_AcceptCoupleRequestFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_AcceptCoupleRequestFail() : base(GameMsgType.MSG_S2C_AcceptCoupleRequestFail)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptCoupleRequestFail();
        }
    }
}
