using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line and LanternLogic,
    /// which reads it: the lantern room's GameMsg_S2C_EnterPlayer, a player who entered, with the
    /// seat taken (the lantern room holds its players as RoomPlayerInfo too).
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
