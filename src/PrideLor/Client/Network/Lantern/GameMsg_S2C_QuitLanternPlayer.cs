using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern room's GameMsg_S2C_QuitPlayer, laid out as that one (the seat left, then the new
    /// host's seat).
    /// </summary>
    public class GameMsg_S2C_QuitLanternPlayer : GameMsg_S2C_QuitPlayer
    {
        public GameMsg_S2C_QuitLanternPlayer()
            : base(GameMsgType.MSG_S2C_QuitLanternPlayer)
        {
        }

        public static new GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLanternPlayer();
        }
    }
}
