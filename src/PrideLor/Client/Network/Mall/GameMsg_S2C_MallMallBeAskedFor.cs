/*
 * Declares a server message with no body: it adds no doDecode, and CreateMsg just hands back a new
 * instance.
 */
namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_MallMallBeAskedFor : GameMsgBase
    {
        public GameMsg_S2C_MallMallBeAskedFor()
            : base(GameMsgType.MSG_S2C_MALL_BEASKED)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallMallBeAskedFor();
        }
    }
}
