/*
 * Stands for a failed attempt to join a room team. It declares no fields and no doDecode, so any
 * payload handling is left to GameMsgBase.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_JoinRoomTeamFail : GameMsgBase
    {
        public GameMsg_S2C_JoinRoomTeamFail()
            : base(GameMsgType.MSG_S2C_JoinRoomTeamFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_JoinRoomTeamFail();
        }
    }
}
