using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern room's GameMsg_S2C_EnterPlayer: a player who entered, with the seat taken (the
    /// lantern room holds its players as RoomPlayerInfo too).
    /// </summary>
    public class GameMsg_S2C_EnterLanternPlayer : GameMsg_S2C_EnterPlayer
    {
        public GameMsg_S2C_EnterLanternPlayer()
            : base(GameMsgType.MSG_S2C_EnterLanternPlayer)
        {
        }

        public static new GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterLanternPlayer();
        }
    }
}
