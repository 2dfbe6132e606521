/*
 * Stands for a failed room quit. It has no fields of its own and no doDecode override.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_QuitRoomFail : GameMsgBase
    {
        public GameMsg_S2C_QuitRoomFail()
            : base(GameMsgType.MSG_S2C_QuitRoomFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitRoomFail();
        }
    }
}
