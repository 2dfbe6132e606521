/*
 * Declares a body-less server message: no fields, no doDecode, and CreateMsg builds a fresh one.
 */
namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_UpdateGiftInfo : GameMsgBase
    {
        public GameMsg_S2C_UpdateGiftInfo()
            : base(GameMsgType.MSG_S2C_UpdateGiftInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateGiftInfo();
        }
    }
}
