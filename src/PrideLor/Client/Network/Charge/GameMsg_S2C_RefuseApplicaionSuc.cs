/*
 * Server message that declares only its type; CreateMsg returns a separate new instance on each
 * call.
 */
namespace PrideLor.Client.Network.Charge
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_RefuseApplicaionSuc : GameMsgBase
    {
        public GameMsg_S2C_RefuseApplicaionSuc()
            : base(GameMsgType.MSG_S2C_RefuseApplicationSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefuseApplicaionSuc();
        }
    }
}
