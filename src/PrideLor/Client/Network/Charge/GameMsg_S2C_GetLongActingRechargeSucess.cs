/*
 * Server success reply with no payload: doDecode reads nothing from the buffer and always reports
 * success, so the arrival of the message type is the whole signal.
 */
namespace PrideLor.Client.Network.Charge
{
    public class GameMsg_S2C_GetLongActingRechargeSucess : GameMsgBase
    {
        public GameMsg_S2C_GetLongActingRechargeSucess() : base(GameMsgType.MSG_S2C_GetLongActingRechargeSucess)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLongActingRechargeSucess();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }
}
