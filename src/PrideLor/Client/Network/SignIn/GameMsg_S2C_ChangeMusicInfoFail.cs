/*
 * Stands for a failed music info change. It carries only its message type and has no doDecode.
 */
namespace PrideLor.Client.Network.SignIn
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_ChangeMusicInfoFail : GameMsgBase
    {
        public GameMsg_S2C_ChangeMusicInfoFail()
            : base(GameMsgType.MSG_S2C_ChangeMusicInfoFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeMusicInfoFail();
        }
    }
}
