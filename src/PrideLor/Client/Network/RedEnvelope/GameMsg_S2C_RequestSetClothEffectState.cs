/*
 * Declares a server message with no body of its own and no doDecode; CreateMsg hands back a fresh
 * instance.
 */
namespace PrideLor.Client.Network.RedEnvelope
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_RequestSetClothEffectState : GameMsgBase
    {
        public GameMsg_S2C_RequestSetClothEffectState()
            : base(GameMsgType.MSG_S2C_RequestSetClothEffectState)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSetClothEffectState();
        }
    }
}
