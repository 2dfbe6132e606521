/*
 * A bodiless server message: no fields and no doDecode, and CreateMsg returns a fresh empty
 * instance.
 */
namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMSg_S2C_SetMedalShow : GameMsgBase
    {
        public GameMSg_S2C_SetMedalShow()
            : base(GameMsgType.MSG_S2C_MEDAL_SHOW)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSg_S2C_SetMedalShow();
        }
    }
}
