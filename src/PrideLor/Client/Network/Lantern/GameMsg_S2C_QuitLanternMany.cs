using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern room's GameMsg_S2C_QuitMany, laid out as that one (the seats many players of one
    /// seat type left, then the new host's seat).
    /// </summary>
    public class GameMsg_S2C_QuitLanternMany : GameMsg_S2C_QuitMany
    {
        public GameMsg_S2C_QuitLanternMany()
            : base(GameMsgType.MSG_S2C_QuitLanternMany)
        {
        }

        public static new GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLanternMany();
        }
    }
}
