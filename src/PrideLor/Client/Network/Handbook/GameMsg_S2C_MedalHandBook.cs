/*
 * Server message with no payload under MSG_S2C_MEDAL_HANDBOOK; no decode override exists, and
 * CreateMsg returns a new instance each call.
 */
namespace PrideLor.Client.Network.Handbook
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_MedalHandBook : GameMsgBase
    {
        public GameMsg_S2C_MedalHandBook()
            : base(GameMsgType.MSG_S2C_MEDAL_HANDBOOK)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MedalHandBook();
        }
    }
}
