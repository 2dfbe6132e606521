/*
 * Server message with no payload under MSG_S2C_RefreshExp; no decode override reads anything, and
 * CreateMsg returns a new instance.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_RefreshExp : GameMsgBase
    {
        public GameMsg_S2C_RefreshExp()
            : base(GameMsgType.MSG_S2C_RefreshExp)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshExp();
        }
    }
}
