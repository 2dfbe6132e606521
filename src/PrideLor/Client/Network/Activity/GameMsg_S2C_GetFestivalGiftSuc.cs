/*
 * Bodiless server message: no decode override here, and CreateMsg makes a new instance on each
 * call.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_GetFestivalGiftSuc : GameMsgBase
    {
        public GameMsg_S2C_GetFestivalGiftSuc()
            : base(GameMsgType.MSG_S2C_GetFestivalGiftSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalGiftSuc();
        }
    }
}
