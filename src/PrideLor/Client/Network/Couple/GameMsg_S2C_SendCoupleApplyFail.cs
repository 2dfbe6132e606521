/*
 * Decodes the failure reply to a couple application: an error-type byte followed by a prefixed
 * error message string, read in that order.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_S2C_SendCoupleApplyFail : GameMsgBase
    {
        public byte m_ErrorType;
        public string m_Error = string.Empty;
        public GameMsg_S2C_SendCoupleApplyFail() : base(GameMsgType.MSG_S2C_SendCoupleApplyFail)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_Error = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendCoupleApplyFail();
        }
    }
}
