/*
 * Signal-only message with an empty body. doDecode reads nothing and returns true, so the message
 * type is itself the notice.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_S2C_FairyResetZero : GameMsgBase
    {
        public GameMsg_S2C_FairyResetZero()
            : base(GameMsgType.MSG_S2C_FairyLandResetZero)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyResetZero();
        }
    }
}
