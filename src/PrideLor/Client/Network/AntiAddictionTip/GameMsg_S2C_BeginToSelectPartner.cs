/*
 * Server message that carries only its type, with no decode step here; CreateMsg returns a new
 * instance each time.
 */
namespace PrideLor.Client.Network.AntiAddictionTip
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_BeginToSelectPartner : GameMsgBase
    {
        public GameMsg_S2C_BeginToSelectPartner()
            : base(GameMsgType.MSG_S2C_BeginToSelectPartner)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BeginToSelectPartner();
        }
    }
}
