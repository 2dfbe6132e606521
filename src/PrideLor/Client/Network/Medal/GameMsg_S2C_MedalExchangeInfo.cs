/*
 * A server message without a body: nothing is decoded beyond the base, and CreateMsg makes a new
 * instance.
 */
namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_MedalExchangeInfo : GameMsgBase
    {
        public GameMsg_S2C_MedalExchangeInfo()
            : base(GameMsgType.MSG_S2C_MEDAL_EXCHANGE_INFO)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MedalExchangeInfo();
        }
    }
}
