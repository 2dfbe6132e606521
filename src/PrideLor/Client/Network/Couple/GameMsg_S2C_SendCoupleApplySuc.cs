/*
 * Success reply to a couple application; it carries no payload, so decoding reads nothing and
 * always returns true.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_S2C_SendCoupleApplySuc : GameMsgBase
    {
        public GameMsg_S2C_SendCoupleApplySuc() : base(GameMsgType.MSG_S2C_SendCoupleApplySuc)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendCoupleApplySuc();
        }
    }
}
