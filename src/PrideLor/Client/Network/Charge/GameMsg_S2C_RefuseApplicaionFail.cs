/*
 * Bodiless server message: nothing is decoded here, and CreateMsg creates a new instance every
 * time.
 */
namespace PrideLor.Client.Network.Charge
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_RefuseApplicaionFail : GameMsgBase
    {
        public GameMsg_S2C_RefuseApplicaionFail()
            : base(GameMsgType.MSG_S2C_RefuseApplicationFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefuseApplicaionFail();
        }
    }
}
