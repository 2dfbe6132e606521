/*
 * A server message with no payload and no doDecode; CreateMsg returns a new instance for each
 * arrival.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_GetInviteeListFail : GameMsgBase
    {
        public GameMsg_S2C_GetInviteeListFail()
            : base(GameMsgType.MSG_S2C_GetInviteeListFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInviteeListFail();
        }
    }
}
