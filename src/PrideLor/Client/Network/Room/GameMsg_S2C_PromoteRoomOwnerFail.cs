/*
 * Stands for a failed host promotion. It adds no fields and no doDecode, so anything decoded comes
 * from GameMsgBase alone.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_PromoteRoomOwnerFail : GameMsgBase
    {
        public GameMsg_S2C_PromoteRoomOwnerFail()
            : base(GameMsgType.MSG_S2C_PromoteRoomHostFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PromoteRoomOwnerFail();
        }
    }
}
